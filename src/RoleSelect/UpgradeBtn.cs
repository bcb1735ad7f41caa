/*
 * The RoleType value is used directly as the role index, both in the save array and in the
 * PlayerProperty table.
 */
using UnityEngine;

namespace RoleSelect
{
    // 角色升级：购买后直接升到满级
    public class UpgradeBtn : MonoBehaviour
    {
        public static void DataProcess(RoleType roleType)
        {
            int playerI = (int)roleType;
            Data.self._savePlayers[playerI].level = UiMgr.Self.PlayerProperty[playerI].RoleMaxlevel;
            Data.self.SetSaveData();
        }
    }
}
