/*
 * Follows FollowTargetTF while its Animator plays, and sets game time to 0 when enabled. Once the
 * first layer's current state reaches normalized time 1, it turns itself off and sets the time
 * scale back to 1.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{

    Animator ThisAnim;
    Transform ThisTF;

    public Transform FollowTargetTF;

    AnimatorStateInfo CurAnimatorStateInfo;

    void Awake()
    {
        ThisAnim = GetComponent<Animator>();
        ThisTF = transform;
    }
    private void OnEnable()
    {
        Time.timeScale = 0f;
        Debug.LogError("Time.timeScale = 0");
    }
    void Start()
    {

    }
    void Update()
    {
        ThisTF.position = FollowTargetTF.position;
        CurAnimatorStateInfo = ThisAnim.GetCurrentAnimatorStateInfo(0);
        if (CurAnimatorStateInfo.normalizedTime >= 1)
        {
            gameObject.SetActive(false);
            Time.timeScale = 1;
        }
    }
}
