/*
 * Breakable door: the first player to enter its trigger gets SetBumpState. After creatTime seconds
 * the door either enables its child Animator and plays breakAC, or, without an Animator, spawns
 * Cullet from the object pool, plays breakAC and destroys itself.
 */
using UnityEngine;

public class DoorAtt : MonoBehaviour
{
    public GameObject Cullet;
    public float creatTime;

    private bool creatEffect = false;

    public AudioClip breakAC;
    private float tempCreatt = 0f;
    Animator myAnimator;
    private bool isPlayAudio;
    void Awake()
    {
        myAnimator = GetComponentInChildren<Animator>();
        if (myAnimator != null)
        {
            // Kept off so the animation starts only at the break.
            myAnimator.enabled = false;
        }
        isPlayAudio = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (creatEffect)
        {
            tempCreatt += Time.deltaTime;
            if (tempCreatt > creatTime)
            {
                if (myAnimator != null)
                {
                    // isPlayAudio makes this branch run once; the door isn't destroyed in this
                    // branch.
                    if (!isPlayAudio)
                    {
                        myAnimator.enabled = true;
                        Data.self.SetPlayEffectAC(breakAC);
                        isPlayAudio = true;
                    }
                }
                else
                {
                    Data.self.objectPool.SetSpawn(Cullet, transform.position, Quaternion.identity, null, true);
                    Data.self.SetPlayEffectAC(breakAC);
                    Destroy(gameObject);
                }
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (creatEffect)
        {
            return;
        }
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            creatEffect = true;
            // Assumes the entering collider has a Player component.
            other.GetComponent<Player>().SetBumpState();
        }
    }
}
