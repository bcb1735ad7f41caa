using UnityEngine;

namespace PetSelect
{
    // 宠物升级缺少食物时的提示面板
    public class upgradePanel : MonoBehaviour
    {
    }
}
