using UnityEngine;

// 无尽攻击模式（此处只作字段类型）
public class AttackEndlessMgr : MonoBehaviour
{
}
