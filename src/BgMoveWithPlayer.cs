/*
 * Sets the scroll direction of the sibling ChangeMaterialOffest from either the player's or the
 * camera's per-frame movement. Each axis becomes plus or minus BgMoveZ or BgMoveY, chosen by the
 * sign of that movement. An axis becomes 0 when its source stood still on it or the game is in
 * Attack mode. setMove is called only when the pair differs from the last pair sent.
 */
using UnityEngine;

public class BgMoveWithPlayer : MonoBehaviour
{
    public enum moveWithType
    {
        withPlayer,
        withCamera
    }
    public moveWithType moveType = moveWithType.withPlayer;

    ChangeMaterialOffest changeMaterialOffest;

    private float moveZ, moveY;
    private float oriMZ = 0f, oriMY = 0f;
    public float BgMoveZ;
    public float BgMoveY;
    private bool curIsBgMove = true;

    // Use this for initialization
    void Awake()
    {
        changeMaterialOffest = GetComponent<ChangeMaterialOffest>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.self == null)
        {
            return;
        }
        if (moveType == BgMoveWithPlayer.moveWithType.withPlayer)
        {
            // Only the sign counts: a Z step of 0.01 or of 5 both give BgMoveZ.
            moveZ = Player.self.curMoveV3.z > 0f ? BgMoveZ : -BgMoveZ;
            moveY = Player.self.curMoveV3.y > 0f ? BgMoveY : -BgMoveY;
            if (Player.self.curMoveV3.z == 0f || Data.self.curGameMode == GameMode.Attack)
            {
                moveZ = 0f;
            }
            if (Player.self.curMoveV3.y == 0f || Data.self.curGameMode == GameMode.Attack)
            {
                moveY = 0f;
            }
        }
        else
        {
            moveZ = CameraMgr.self.curMoveV3.z > 0f ? BgMoveZ : -BgMoveZ;
            moveY = CameraMgr.self.curMoveV3.y > 0f ? BgMoveY : -BgMoveY;
            // In camera mode Z also stops while the player isn't moving along Z, so the camera's
            // easing alone doesn't scroll the background.
            if (CameraMgr.self.curMoveV3.z == 0f || Data.self.curGameMode == GameMode.Attack || Player.self.curMoveV3.z == 0f)
            {
                moveZ = 0f;
            }
            if (CameraMgr.self.curMoveV3.y == 0f || Data.self.curGameMode == GameMode.Attack)
            {
                moveY = 0f;
            }
        }
        if (oriMZ != moveZ || oriMY != moveY)
        {
            changeMaterialOffest.setMove(moveZ, moveY);
            oriMZ = moveZ;
            oriMY = moveY;
        }
    }
}
