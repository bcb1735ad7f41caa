using UnityEngine;

/// <summary>
/// Scrolls its material's texture offset by (moveZ, moveY) a second, as setMove last said.
/// </summary>
public class ChangeMaterialOffest : MonoBehaviour
{
    private Material material;
    private Vector2 moveV2;

    void Awake()
    {
        material = GetComponent<Renderer>().material;
    }

    void Update()
    {
        material.mainTextureOffset += moveV2 * Time.deltaTime;
    }

    public void setMove(float moveZ, float moveY)
    {
        moveV2 = new Vector2(moveZ, moveY);
    }
}
