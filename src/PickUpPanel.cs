/*
 * Opening the panel pauses the game, but only while the game screen is shown, and pushes a
 * back-key action that closes the panel. Closing resumes time under the same check and pops the
 * top back-key action. OpenPickUp picks the texture for the given role and weapon before showing
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

// 武器展示界面（游戏中点武器按钮打开），贴图取自WeaponBtn的表
public class PickUpPanel : MonoBehaviour
{
    public WeaponBtn weaponBtn;
    public RawImage weaponImg;
    public GameObject close;

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
    }

    void OnEnable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            TimeScale.SetPause(true);
        }
        UiMgr.Self.PanelAction.Add(() =>
        {
            Back(gameObject, null);
        });
    }

    void OnDisable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            TimeScale.SetPause(false);
        }
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    // weaponI从1开始，同WeaponBtn
    public void OpenPickUp(int playerI, int weaponI, bool isFromBtn)
    {
        // A weaponI of 1 gives element 0 of the role's texture list.
        weaponImg.texture = weaponBtn.playerWeapons[playerI].weapons[weaponI - 1];
        gameObject.SetActive(true);
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
    }
}
