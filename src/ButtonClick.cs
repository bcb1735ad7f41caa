using UnityEngine;

// 开始界面的按钮点击（此处只作字段类型）
public class ButtonClick : MonoBehaviour
{
}
