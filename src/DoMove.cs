using UnityEngine;

/// <summary>
/// While enabled, moves the object by offset over duration seconds, then stops.
/// </summary>
public class DoMove : MonoBehaviour
{
    public Vector3 offset;
    public float duration;
    private float moveTm;

    void Update()
    {
        if (moveTm >= duration)
        {
            return;
        }
        float dt = moveTm + Time.deltaTime > duration ? duration - moveTm : Time.deltaTime;
        moveTm += dt;
        transform.position += offset * (dt / duration);
    }
}
