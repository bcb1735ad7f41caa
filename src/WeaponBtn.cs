using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button that shows a weapon icon and opens the weapon pick-up panel. SetPlayerIandWeaponI stores
/// a player and weapon index, sets the texture, doubles the scale and shows the button. A click
/// calls three gamePanel methods, then OpenPickUp with the stored indices.
/// </summary>
public class WeaponBtn: MonoBehaviour
{

    public PlayerWeapon[] playerWeapons;

    public RawImage weaponImg;

    [System.Serializable]
    public class PlayerWeapon
    {
        /// <summary>
        /// Icons for one player, in weapon order.
        /// </summary>
        public Texture []weapons;
    }

    int playerI;

    int weaponI;

    private void Awake()
    {
        EventTriggerListener.Get(this.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenPickUpPanel);
    }

    void OpenPickUpPanel(GameObject _listener, object _args, params object[] _params)
    {
        UiMgr.Self.gamePanel.SetJoySticMove();
        UiMgr.Self.gamePanel.SetRunAttackMove();
        UiMgr.Self.gamePanel.SetAttackMove();
        UiMgr.Self.pickUpPanel.OpenPickUp(playerI, weaponI, true);
    }
    
    public void SetPlayerIandWeaponI(int playerNum ,int weaponNum)
    {
        playerI = playerNum;
        weaponI = weaponNum;
        SetTexture();
        transform.localScale = new Vector3(2f, 2f, 1);
        this.gameObject.SetActive(true);
    }

    void SetTexture()
    {
        // weaponI starts at 1: weapon 1 maps to weapons[0].
        weaponImg.texture = playerWeapons[playerI].weapons[weaponI - 1];
    }

}
