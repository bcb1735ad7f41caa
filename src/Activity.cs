using UnityEngine;

// 开始界面的活动按钮
public class Activity : MonoBehaviour
{
}
