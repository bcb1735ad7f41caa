/*
 * Coin and diamond counters. Each frame refresh compares the saved balances with the last shown
 * values and rewrites a text only when its value changed. Both icon buttons, found by child path,
 * open the mall.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GamePanel
{
    public class CoinDiamond : MonoBehaviour
    {
        private static readonly string diamondStr = "Diamond/ImaBtn";
        private static readonly string coinStr = "Coin/ImaBtn";
        private GameObject diamond;
        private GameObject coin;
        public Text CoinText;
        public Text DiamondText;
        /// <summary>
        /// Starts at -1 so it differs from the first saved balances and the first refresh writes
        /// both texts.
        /// </summary>
        private int CoinShow = -1;
        private int DiamondShow = -1;
        void Awake()
        {
            // Runs before the child lookups; it only uses the text fields.
            refresh();
            diamond = transform.Find(diamondStr).gameObject;
            coin = transform.Find(coinStr).gameObject;
            EventTriggerListener.Get(diamond).SetEventHandle(EnumTouchEventType.OnClick, GoMall);
            EventTriggerListener.Get(coin).SetEventHandle(EnumTouchEventType.OnClick, GoMall);
        }

        void Update()
        {
            refresh();
        }

        private void refresh()
        {
            if (CoinShow != Data.self.saveCoin)
            {
                CoinShow = Data.self.saveCoin;
                // The text fields may be unassigned; the shown value is still tracked either way.
                if (CoinText != null)
                {
                    CoinText.text = CoinShow + "";
                }
            }

            if (DiamondShow != Data.self.saveDiamond)
            {
                DiamondShow = Data.self.saveDiamond;
                if (DiamondText != null)
                {
                    DiamondText.text = DiamondShow + "";
                }
            }
        }

        // 跳转到商城
        private void GoMall(GameObject _listener, object _args, params object[] _params)
        {
            // During play, the joystick and attack controls are reset before the mall opens.
            if (UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                UiMgr.Self.gamePanel.SetJoySticMove();
                UiMgr.Self.gamePanel.SetRunAttackMove();
                UiMgr.Self.gamePanel.SetAttackMove();
            }
            UiMgr.Self.mallCenter.OpenMallPanel();
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        }
    }
}
