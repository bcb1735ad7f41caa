/*
 * Controls the shop panel and its two pages: normal goods and big-charge goods. OnEnable pauses
 * time and pushes a shopPanel entry onto UiMgr.Self.UiPos and a Back action onto
 * UiMgr.Self.PanelAction. OnDisable unpauses and pops the last entry of each list, so panels must
 * close in the reverse order they opened. OpenMallPanel can hide a calling panel, and Back shows
 * that panel again when the shop closes.
 */
using UnityEngine;

namespace Mall
{
    public class MallCenter : MonoBehaviour
    {

        public CommonGoods commonGoods;

        public Transform gift_anima;

        public Transform leftTF;
        public Transform rightTF;

        public Transform noamlTF;
        /// <summary>
        /// Container of the big-charge goods, shown only on page 1.
        /// </summary>
        public Transform bigChangeTF;

        /// <summary>
        /// Panel hidden by OpenMallPanel; Back shows it again and clears the reference.
        /// </summary>
        GameObject ParentObj;

        public GameObject close;

        public GameObject left;
        public GameObject right;

        /// <summary>
        /// Current page: 0 is normal goods, 1 is big-charge goods.
        /// </summary>
        int mallIndex;

        private void Awake()
        {
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
            // The left arrow goes to page 0 and the right arrow goes to page 1.
            EventTriggerListener.Get(left).SetEventHandle(EnumTouchEventType.OnClick, showIndex, 0);
            EventTriggerListener.Get(right).SetEventHandle(EnumTouchEventType.OnClick, showIndex, 1);
        }

        private void OnEnable()
        {
            TimeScale.SetPause(true);

            UiMgr.Self.UiPos.Add(LogUiPos.shopPanel);
            UiMgr.Self.PanelAction.Add(() => {
                Back(this.gameObject,null);
            });

            // The shop always opens on page 0.
            showIndex(this.gameObject, null, 0);

            UiMgr.Self.ShowGift(true);
        }
        private void OnDisable()
        {
            TimeScale.SetPause(false);

            // The count checks keep an empty list from being indexed at -1.
            if (UiMgr.Self.UiPos.Count >= 1)
            {
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            }

            if (UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
            
        }
        void Back(GameObject _listener, object _args, params object[] _params)
        {
            // Back on page 1 returns to page 0; only on page 0 does it close the shop.
            if (mallIndex == 0)
            {
                this.gameObject.SetActive(false);

                if (ParentObj != null)
                {
                    ParentObj.SetActive(true);
                    ParentObj = null;
                }
            }
            else
            {
                showIndex(this.gameObject, null, 0);
            }
        }

        public void OpenMallPanel(GameObject FromObj = null)
        {
            ParentObj = FromObj;

            // The caller is hidden before the shop is activated, and activating the shop runs
            // OnEnable.
            if (ParentObj != null)
            {
                ParentObj.SetActive(false);
            }
            this.gameObject.SetActive(true);
        }

        void showIndex(GameObject _listener, object _args, params object[] _params)
        {
            mallIndex = (int)_params[0];

            // Without big charge, page switching is disabled: both arrows are hidden and only
            // normal goods show, whatever the requested page.
            if (UiMgr.Self.isCanShowBigCharge)
            {
                if (mallIndex == 0)
                {
                    leftTF.gameObject.SetActive(false);
                    rightTF.gameObject.SetActive(true);

                    noamlTF.gameObject.SetActive(true);
                    bigChangeTF.gameObject.SetActive(false);
                }
                else
                {
                    leftTF.gameObject.SetActive(true);
                    rightTF.gameObject.SetActive(false);

                    noamlTF.gameObject.SetActive(false);
                    bigChangeTF.gameObject.SetActive(true);
                }
            }
            else
            {
                leftTF.gameObject.SetActive(false);
                rightTF.gameObject.SetActive(false);

                noamlTF.gameObject.SetActive(true);
                bigChangeTF.gameObject.SetActive(false);
            }

        }
    }
}
