/*
 * Grants the bag's items straight into the save data, marks the bag bought through saveYiMao, and
 * writes the save once at the end.
 */
using UnityEngine;

// 一毛钱礼包：角色0的武器1、1000金币、20钻石
public class MaoPanel : MonoBehaviour
{
    public static void DataProcess()
    {
        Data.self._savePlayers[0].saveWeapons[1].isHave = true;
        Data.self._savePlayers[0].saveWeapons[1].isTempUse = false;
        Data.self.saveCoin += 1000;
        Data.self.saveDiamond += 20;
        Data.self.saveYiMao = true;
        Data.self.SetSaveData();
    }
}
