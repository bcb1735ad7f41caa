/*
 * When an object on the player layer enters this trigger, sets one chosen property on a target or
 * on the player to isEnable, then destroys the trigger object.
 */
using UnityEngine;

/// <summary>
/// 触发器事件：解决关卡的部分需求
/// 写死的接口，不支持自定义
/// </summary>
public class TriggerEffect : MonoBehaviour
{
    public GameObject effectTarget;
    public EffectEnum _effectEnum;
    /// <summary>
    /// This one value is written to whichever property the effect selects, so false switches that
    /// property off instead of on.
    /// </summary>
    public bool isEnable = true;
    public enum EffectEnum
    {
        Move, Rotate, UseGravity, PlayerDisControl,
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            switch (_effectEnum)
            {
                case EffectEnum.Move:
                    effectTarget.GetComponent<DoMove>().enabled = isEnable;
                    break;
                case EffectEnum.Rotate:
                    effectTarget.GetComponent<DoRotate>().enabled = isEnable;
                    break;
                case EffectEnum.UseGravity:
                    effectTarget.GetComponent<Rigidbody>().useGravity = isEnable;
                    break;
                case EffectEnum.PlayerDisControl:
                    // This case touches only the player, so effectTarget goes unused here.
                    Player.self.IsDisControl = isEnable;
                    break;
            }
            // Removing the trigger object makes the effect fire at most once.
            Destroy(gameObject);
        }
    }
}
