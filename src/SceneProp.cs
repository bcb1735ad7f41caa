/*
 * SetDead only hides the object, so it can be shown again.
 */
using UnityEngine;

/// <summary>
/// 场景中可被炸毁的危险物
/// </summary>
public class SceneProp : MonoBehaviour
{
    public void SetDead()
    {
        gameObject.SetActive(false);
    }
}
