/*
 * Paid pack at the end of the gift chain. The purchase of sdkId 27 goes through
 * Payment.self.SetBuy, and only its success callback grants 2888 coins and 20 diamonds, sets
 * saveBuyThLib and closes DoubleGift. Both the close button and the back action just disable the
 * container.
 */
using UnityEngine;

namespace DoubleGift
{
    // 小礼包    
    public class SmallBag : MonoBehaviour
    {
        public GameObject close;
        public GameObject get;

        private readonly int sdkId = 27;

        void Awake()
        {
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Close);
            EventTriggerListener.Get(get).SetEventHandle(EnumTouchEventType.OnClick, Get);
        }

        void OnEnable()
        {
            // Turns back navigation on again after DoubleGift.OnEnable turned it off, and pushes a
            // back action that closes the container; OnDisable pops the top action.
            UiMgr.Self.isCanBack = true;
            UiMgr.Self.PanelAction.Add(() => { Close(gameObject, null); });
        }

        void OnDisable()
        {
            if (UiMgr.Self.PanelAction.Count > 0)
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }

        // 领取
        private void Get(GameObject _listener, object _args, params object[] _params)
        {
            Payment.self.SetBuy(sdkId, () =>
            {
                Data.self.saveCoin += 2888;
                Data.self.saveDiamond += 20;
                // saveBuyThLib makes ShowFreeBag0 return false from now on, so the chain is not
                // offered again.
                Data.self.saveBuyThLib = true;
                Data.self.SetSaveData();
                UiMgr.Self.PlayAfterBuy();
                UiMgr.Self.doubleGift.gameObject.SetActive(false);
                // Refreshes the bag display when role selection is open behind the popup.
                if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
                {
                    UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();
                }
                // 打点用，充值
                ChargeLog log = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(log);
                // 打点
            });
        }

        private void Close(GameObject _listener, object _args, params object[] _params)
        {
            UiMgr.Self.doubleGift.gameObject.SetActive(false);
        }
    }
}
