/*
 * ShowWeapon activates just the model at index weaponI in the group for Data.self.curPlayerI and
 * deactivates every other model in every group; a weaponI outside that group leaves all models
 * hidden.
 */
using UnityEngine;

namespace WeaponSelect
{
    // 武器选择界面的武器模型，每个角色一组
    public class MoveWeapon : MonoBehaviour
    {
        [System.Serializable]
        public class RoleWeapons
        {
            public GameObject[] weapons;
        }

        public RoleWeapons[] roleWeapons;

        public void ShowWeapon(int weaponI)
        {
            for (int i = 0; i < roleWeapons.Length; i++)
            {
                for (int j = 0; j < roleWeapons[i].weapons.Length; j++)
                {
                    roleWeapons[i].weapons[j].SetActive(i == Data.self.curPlayerI && j == weaponI);
                }
            }
        }
    }
}
