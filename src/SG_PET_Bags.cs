using UnityEngine;

// 死亡界面的礼包按钮组（此处只作字段类型）
public class SG_PET_Bags : MonoBehaviour
{
}
