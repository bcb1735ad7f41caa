using UnityEngine;

namespace PetSelect
{
    // 宠物升级缺少食物时的提示面板（此处只作字段类型）
    public class upgradePanel : MonoBehaviour
    {
    }
}
