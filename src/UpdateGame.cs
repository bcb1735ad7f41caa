using UnityEngine;

// 版本更新
public class UpdateGame : MonoBehaviour
{
}
