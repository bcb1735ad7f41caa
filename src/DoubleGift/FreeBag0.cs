using UnityEngine;

namespace DoubleGift
{
    // 免费大礼包
    public class FreeBag0 : MonoBehaviour
    {
        public GameObject get;

        void Awake()
        {
            EventTriggerListener.Get(get).SetEventHandle(EnumTouchEventType.OnClick, Get);
        }

        // 领取
        private void Get(GameObject _listener, object _args, params object[] _params)
        {
            // The pack is looked up again by the top UiPos entry, so the stack must still match
            // what ShowFreeBag0 saw. The config field "one" selects the follow-up: 1 leads to
            // freeBag1, 2 to smallBag, anything else ends the sequence and closes the container.
            for (int i = 0; i < AldeniaManager.self.doubleGift.Count; i++)
            {
                if ((int)UiMgr.Self.UiPos[UiMgr.Self.UiPos.Count - 1] == AldeniaManager.self.doubleGift[i].two)
                {
                    Data.self.saveCoin += 100;
                    Data.self.saveDiamond += 2;
                    Data.self.SetSaveData();
                    UiMgr.Self.PlayAfterBuy();
                    gameObject.SetActive(false);

                    if (AldeniaManager.self.doubleGift[i].one == 1)
                    {
                        UiMgr.Self.doubleGift.ShowFreeBag1();
                    }
                    else if (AldeniaManager.self.doubleGift[i].one == 2)
                    {
                        UiMgr.Self.doubleGift.ShowSmall();
                    }
                    else
                    {
                        UiMgr.Self.doubleGift.gameObject.SetActive(false);
                    }
                    break;
                }
            }
        }
    }
}
