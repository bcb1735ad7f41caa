using UnityEngine;

/// <summary>
/// While enabled, turns around y at speed degrees a second.
/// </summary>
public class DoRotate : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.eulerAngles += new Vector3(0f, speed * Time.deltaTime, 0f);
    }
}
