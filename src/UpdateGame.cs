using UnityEngine;

// 版本更新（此处只作字段类型）
public class UpdateGame : MonoBehaviour
{
}
