using UnityEngine;

// 无尽攻击模式
public class AttackEndlessMgr : MonoBehaviour
{
}
