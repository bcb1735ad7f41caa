using UnityEngine;

// 技能
public class Skill : MonoBehaviour
{
}
