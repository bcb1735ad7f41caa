using UnityEngine;

// 死亡界面的礼包按钮组
public class SG_PET_Bags : MonoBehaviour
{
}
