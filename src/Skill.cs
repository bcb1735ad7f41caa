using UnityEngine;

// 技能（此处只作字段类型）
public class Skill : MonoBehaviour
{
}
