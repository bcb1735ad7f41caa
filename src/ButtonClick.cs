using UnityEngine;

// 开始界面的按钮点击
public class ButtonClick : MonoBehaviour
{
}
