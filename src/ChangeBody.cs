/*
 * Pickup that calls Player.SetChangeBody once when the player enters its trigger. It then destroys
 * itself at once, or after 1.5 seconds when isShowEffect turned on its first child.
 */
using UnityEngine;

public class ChangeBody : MonoBehaviour
{
    public bool isShowEffect = false;
    private bool isAlreadyCollider;
    // Use this for initialization
    void Awake()
    {
        isAlreadyCollider = false;
        transform.GetChild(0).gameObject.SetActive(isShowEffect);
    }

    void OnTriggerEnter(Collider other)
    {
        // isAlreadyCollider stops repeated enters during the delay from applying the change again.
        if (other.gameObject.layer == Data.self.playerLayer && Player.self != null && !isAlreadyCollider)
        {
            isAlreadyCollider = true;
            Player.self.SetChangeBody();
            if (!isShowEffect)
            {
                Destroy(gameObject);
            }
            else
            {

                Tool.SetCoroutine(UiMgr.Self, () =>
                {
                    Destroy(gameObject);
                }, 1.5f);
            }
        }
    }
}
