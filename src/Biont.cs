using UnityEngine;

/// <summary>
/// 生物：主角、宠物与敌人的基类
/// </summary>
public class Biont : MonoBehaviour
{
    public Transform myTF;
}
