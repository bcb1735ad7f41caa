using UnityEngine;

/// <summary>
/// While enabled, pulses the scale between 1 and scale times its own on unscaled time (it runs in
/// paused menus); disabling restores the scale.
/// </summary>
public class DoScale : MonoBehaviour
{
    public float scale;
    public float speed;
    private Vector3 oriScale;
    private float tm;

    void OnEnable()
    {
        oriScale = transform.localScale;
        tm = 0f;
    }

    void Update()
    {
        tm += Time.unscaledDeltaTime * speed;
        // 0 -> 1 -> 0 every 2 / speed seconds
        transform.localScale = oriScale * Mathf.Lerp(1f, scale, 1f - Mathf.Abs(1f - tm % 2f));
    }

    void OnDisable()
    {
        transform.localScale = oriScale;
    }
}
