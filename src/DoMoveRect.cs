using UnityEngine;

/// <summary>
/// While enabled, moves the RectTransform up by distance (down when negative) and back, on
/// unscaled time (it runs in paused menus); disabling restores its place.
/// </summary>
public class DoMoveRect : MonoBehaviour
{
    public float distance;
    public float speed;
    private RectTransform rectTF;
    private Vector3 oriPosV3;
    private float tm;

    void OnEnable()
    {
        rectTF = GetComponent<RectTransform>();
        oriPosV3 = rectTF.anchoredPosition3D;
        tm = 0f;
    }

    void Update()
    {
        tm += Time.unscaledDeltaTime * speed;
        rectTF.anchoredPosition3D = oriPosV3 + new Vector3(0f, distance * (1f - Mathf.Abs(1f - tm % 2f)), 0f);
    }

    void OnDisable()
    {
        rectTF.anchoredPosition3D = oriPosV3;
    }
}
