/*
 * Moves this object up and down against the camera for a parallax effect. Each frame it takes the
 * Y of CameraMgr's per-frame movement, negates it, scales it by bgMoveY and adds it to the local
 * Y. It does nothing in Attack mode or before CameraMgr exists.
 */
using UnityEngine;

public class BgMoveWithCamera : MonoBehaviour
{
    public float bgMoveY = 0f;
    private float moveY;

    private Vector3 initLocalV3;
    // Use this for initialization
    void Start()
    {
        initLocalV3 = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        bgMove();
    }

    void bgMove()
    {
        if (CameraMgr.self == null)
        {
            return;
        }
        moveY = -CameraMgr.self.curMoveV3.y;
        if (Data.self.curGameMode == GameMode.Attack)
        {
            moveY = 0f;
        }
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + moveY * bgMoveY, transform.localPosition.z);
    }
}
