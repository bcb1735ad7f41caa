/*
 * Auto-fight toggle in the HUD, available once savePassChapterI reaches 2. Update watches
 * gamePanel.TemGameMode; on each change it shows the buttons only in Attack mode and syncs them
 * with UiMgr.Self.IsAutoFight. For VIP3 players a tap toggles IsAutoFight and
 * Player.self.isAutoAttack; other players get the VIP panel instead.
 */
using UnityEngine;

namespace GamePanel
{
    // 自动战斗按钮
    public class AutoFight : MonoBehaviour
    {
        public Transform Tip;
        public Transform ChildrenTF;
        public Transform NotFight;
        public Transform AlreadyFight;
        public GameObject notAuto;
        public GameObject alreadyAuto;

        /// <summary>
        /// Reset to no mode so the first Update after enabling sees a mode change and refreshes the
        /// buttons.
        /// </summary>
        private GameMode OldGameMode = (GameMode)(-1);

        void Awake()
        {
            EventTriggerListener.Get(notAuto).SetEventHandle(EnumTouchEventType.OnClick, SetAutoFightBtn);
            EventTriggerListener.Get(alreadyAuto).SetEventHandle(EnumTouchEventType.OnClick, SetAutoFightBtn);
        }
        void OnEnable()
        {
            OldGameMode = (GameMode)(-1);
            // Below chapter 2 the children stay hidden, and SetShowAutoFight returns early, so the
            // toggle does not appear.
            if (Data.self.savePassChapterI >= 2)
            {
                ChildrenTF.gameObject.SetActive(true);
            }
            else
            {
                ChildrenTF.gameObject.SetActive(false);
            }
            Tip.gameObject.SetActive(false);
        }
        void Update()
        {
            // 显示自动战斗
            SetShowAutoFight();
        }
        // 设置显示
        private void SetShowAutoFight()
        {
            if (Data.self.savePassChapterI < 2)
            {
                return;
            }
            // Reacts only to a change of mode, so the buttons are not rebuilt every frame.
            if (OldGameMode != UiMgr.Self.gamePanel.TemGameMode)
            {
                OldGameMode = UiMgr.Self.gamePanel.TemGameMode;

                if (OldGameMode == GameMode.Attack)
                {
                    ChildrenTF.gameObject.SetActive(true);
                    SetAutoFight();
                }
                else
                {
                    ChildrenTF.gameObject.SetActive(false);
                }
            }
        }

        // 设置按钮
        private void SetAutoFightBtn(GameObject _listener, object _args, params object[] _params)
        {
            // Flips both flags and the tip, then SetAutoFight redraws both button states from
            // IsAutoFight.
            if (Data.self.saveIsVip3)
            {
                if (!UiMgr.Self.IsAutoFight)
                {
                    UiMgr.Self.IsAutoFight = true;
                    Player.self.isAutoAttack = true;
                    Tip.gameObject.SetActive(true);
                }
                else
                {
                    UiMgr.Self.IsAutoFight = false;
                    Player.self.isAutoAttack = false;
                    Tip.gameObject.SetActive(false);
                }
                SetAutoFight();
            }
            else
            {
                // Opens the VIP panel and resets the joystick and attack controls, as
                // CoinDiamond.GoMall does before opening the mall.
                UiMgr.Self.vipPanel.openPanel(false);
                UiMgr.Self.gamePanel.SetJoySticMove();
                UiMgr.Self.gamePanel.SetRunAttackMove();
                UiMgr.Self.gamePanel.SetAttackMove();
            }
        }
        private void SetAutoFight()
        {
            // Reapplies the stored IsAutoFight to the player on entering Attack mode, so the
            // setting carries over between modes.
            Player.self.isAutoAttack = UiMgr.Self.IsAutoFight;

            Tip.gameObject.SetActive(UiMgr.Self.IsAutoFight);
            NotFight.gameObject.SetActive(!UiMgr.Self.IsAutoFight);
            AlreadyFight.gameObject.SetActive(UiMgr.Self.IsAutoFight);
        }
    }
}
