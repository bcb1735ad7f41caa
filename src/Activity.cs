using UnityEngine;

// 开始界面的活动按钮（此处只作字段类型）
public class Activity : MonoBehaviour
{
}
