/*
 * Roles 1 to 3 that are not owned (level 0 or below) are set to level 1, while owned roles keep
 * their level. The bag flag and the fragments are then added before one save.
 */
using UnityEngine;

// 超级大礼包：角色1-3、角色3的武器1、四种碎片
public class SGPanel : MonoBehaviour
{
    public bool beShowSg;

    public static void DataProcess()
    {
        for (int i = 1; i <= 3; i++)
        {
            if (Data.self._savePlayers[i].level <= 0)
            {
                Data.self._savePlayers[i].level = 1;
            }
        }
        Data.self._savePlayers[3].saveWeapons[1].isHave = true;
        Data.self.saveSuperbigBag = true;
        Data.self.addSP(Data.Temp_SP.XC);
        Data.self.addSP(Data.Temp_SP.CM);
        Data.self.addSP(Data.Temp_SP.XG);
        Data.self.addSP(Data.Temp_SP.PT);
        Data.self.SetSaveData();
    }
}
