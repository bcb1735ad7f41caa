using UnityEngine;

// 特惠礼包：2888金币、20钻石（同DoubleGift.SmallBag）
public class ThPanel : MonoBehaviour
{
    /// <summary>
    /// Grants the special pack and persists it in a single save.
    /// </summary>
    public static void DataProcess()
    {
        Data.self.saveCoin += 2888;
        Data.self.saveDiamond += 20;
        Data.self.saveBuyThLib = true;
        Data.self.SetSaveData();
    }
}
