/*
 * Raises each pet level below 1 to 1 and leaves higher levels as they are, then flags the bag
 * bought and saves.
 */
using UnityEngine;

// 宠物礼包：所有宠物至少1级
public class PetBagPanel : MonoBehaviour
{
    public static void DataProcess()
    {
        for (int i = 0; i < Data.self.savePetLevels.Length; i++)
        {
            if (Data.self.savePetLevels[i] < 1)
            {
                Data.self.savePetLevels[i] = 1;
            }
        }
        Data.self.savePetBag = true;
        Data.self.SetSaveData();
    }
}
