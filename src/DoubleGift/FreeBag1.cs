/*
 * Claims the second free pack: adds 200 coins and 5 diamonds, saves, plays the after-buy feedback
 * and closes the whole DoubleGift container.
 */
using UnityEngine;

namespace DoubleGift
{
    // 大礼包1
    public class FreeBag1 : MonoBehaviour
    {
        public GameObject get;

        void Awake()
        {
            EventTriggerListener.Get(get).SetEventHandle(EnumTouchEventType.OnClick, Get);
        }

        // 领取
        private void Get(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.saveCoin += 200;
            Data.self.saveDiamond += 5;
            Data.self.SetSaveData();

            UiMgr.Self.PlayAfterBuy();
            UiMgr.Self.doubleGift.gameObject.SetActive(false);
        }
    }
}
