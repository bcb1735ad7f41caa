/*
 * Opens and closes the pet screen, hiding the object it was opened from and restoring it on Back.
 * While enabled, it pushes a UI position and a back action onto UiMgr's lists, and OnDisable pops
 * the last entry of each. Enable and disable must therefore stay paired, with no other panel
 * pushing in between. It also shows the gift and ad views and a rewarded-video button that grants
 * 10 diamonds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PetSelect
{
    public class PetSelectPanel : MonoBehaviour
    {
        public MidPetCtl midPetCtl;
        public Fight fight;
        public PetProperty petProperty;
        public upgradePanel upgradepanel;

        /// <summary>
        /// 商品平台id
        /// </summary>
        public int[] PetSdkId;
        [System.NonSerialized]
        public GameObject ParentObj;

        public GameObject close;
        public GameObject next;
        public GameObject adObj;

        static Action hj;
        private void Awake()
        {
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
            // The next button closes the panel exactly like close.
            EventTriggerListener.Get(next).SetEventHandle(EnumTouchEventType.OnClick, Back);
            EventTriggerListener.Get(adObj).SetEventHandle(EnumTouchEventType.OnClick, ShowAD);
        }


        private void OnEnable()
        {
            UiMgr.Self.UiPos.Add(LogUiPos.pet);
            UiMgr.Self.PanelAction.Add(() =>
            {
                Back(gameObject);
            });
            UiMgr.Self.ShowGift(true);
            ADMgr.ShowThirdAdView(ADPos.宠物界面X);
            adObj.SetActive(ADMgr.GetCanShowDomobVideo(ADPos.宠物界面));
        }

        void OnDisable()
        {
            // The count checks keep an empty list from throwing when disable runs without a
            // matching enable.
            if (UiMgr.Self.UiPos.Count >= 1)
            {
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            }
            if (UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
        }
        //返回
        void Back(GameObject _listener, object _args = null, params object[] _params)
        {
            gameObject.SetActive(false);
            if (ParentObj != null)
            {
                ParentObj.SetActive(true);
            }
        }

        public void OpenPetSelectPanel(GameObject FromObj = null)
        {
            // A null FromObj leaves nothing to restore, so Back then only hides this panel.
            ParentObj = FromObj;
            if (ParentObj != null)
            {
                ParentObj.SetActive(false);
            }
            gameObject.SetActive(true);
        }

        void ShowAD(GameObject _listener, object _args = null, params object[] _params)
        {
            ADMgr.ShowVideo(-3, () =>
            {
                // The reward is saved immediately inside the video's completion callback.
                Data.self.saveDiamond += 10;
                Data.self.SetSaveData();
            }, null);
        }
    }
}
