/*
 * Screen for choosing a weapon. Enabling it appends an action that calls Back to
 * UiMgr.Self.PanelAction, and disabling it removes that list's last entry. Awake binds the close
 * button to the same Back, so both ways of closing take the same path.
 */
using UnityEngine;

namespace WeaponSelect
{
    // 武器选择界面
    public class WeaponSelectPanel : MonoBehaviour
    {
        public MoveWeapon moveWeapon;
        public BagsContrl bagsCtl;
        public WeaponItemId[] weaponItemIds;
        public GameObject closeBtn;

        void Awake()
        {
            EventTriggerListener.Get(closeBtn).SetEventHandle(EnumTouchEventType.OnClick, Back);
        }

        void OnEnable()
        {
            UiMgr.Self.PanelAction.Add(() =>
            {
                Back(gameObject, null);
            });
        }

        void OnDisable()
        {
            if (UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
        }

        // 游戏中（死亡界面打开）只关闭，否则回到角色选择
        void Back(GameObject _listener, object _args, params object[] _params)
        {
            gameObject.SetActive(false);
            if (!UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
            }
        }
    }
}
