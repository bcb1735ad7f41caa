/*
 * Pickup that applies one effect, chosen by propEnum, when the player enters its trigger, then
 * destroys itself. Bomb kills enemies and DangerProp-tagged scene props within effectRadius and
 * spawns effectObj at each. The other kinds call the matching Player buff or heal, and effectAC
 * plays if set.
 */
using UnityEngine;

public class Prop : MonoBehaviour
{
    public enum PropEnum
    {
        Shield,
        Bomb,
        ChangeCoin,
        Hp,
        Magnet,
    }
    public PropEnum propEnum;
    public float effectRadius;
    public GameObject effectObj;
    public AudioClip effectAC;
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            SetEffect();
            Destroy(gameObject);
        }
    }

    void SetEffect()
    {
        switch (propEnum)
        {
            case PropEnum.Shield:
                Player.self.SetShieldBuff();
                break;
            case PropEnum.Bomb:
                Collider[] collArr = Physics.OverlapSphere(transform.position, effectRadius, Data.self.enemyLayerMask);
                for (int i = 0; i < collArr.Length; i++)
                {
                    Data.self.objectPool.SetSpawn(effectObj, collArr[i].transform.position, Quaternion.identity, null, true);
                    // int.MaxValue damage with no knockback; assumes every collider on the enemy
                    // mask has an Enemy.
                    collArr[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero);
                }
                // The second pass on the trigger mask acts only on colliders tagged DangerProp.
                collArr = Physics.OverlapSphere(transform.position, effectRadius, Data.self.triggerLayerMask);
                for (int i = 0; i < collArr.Length; i++)
                {
                    if (collArr[i].CompareTag("DangerProp"))
                    {
                        Data.self.objectPool.SetSpawn(effectObj, collArr[i].transform.position, Quaternion.identity, null, true);
                        collArr[i].GetComponent<SceneProp>().SetDead();
                    }
                }
                break;
            case PropEnum.ChangeCoin:
                Player.self.SetConvertCoinBuff();
                break;
            case PropEnum.Hp:
                Player.self.SetRecoverHp(0.35f);
                break;
            case PropEnum.Magnet:
                Player.self.SetMagnetBuff();
                break;
        }
        // A null clip means the pickup plays no sound.
        if (effectAC != null)
        {
            Data.self.SetPlayEffectAC(effectAC);
        }
    }
}
