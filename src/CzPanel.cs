/*
 * Adds entry 28's level to the saved diamonds, marks the pack bought and saves.
 */
using UnityEngine;

// 超值礼包：计费点28的钻石
public class CzPanel : MonoBehaviour
{
    public static void DataProcess()
    {
        Data.self.saveDiamond += ReadData.self.DicData[28].level;
        Data.self.saveBuyCzLib = true;
        Data.self.SetSaveData();
    }
}
