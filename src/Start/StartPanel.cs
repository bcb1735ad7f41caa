/*
 * Drives the title screen. Awake binds the close, start and 360 buttons and sets the price mode.
 * Start records privacy agreement, shows the UID, and either initialises the payment operator or
 * opens the offline bag. Each enable pushes entries onto UiMgr's UiPos and PanelAction lists and
 * starts ShowStart, which reveals the buttons after a delay. Disabling pops those entries and
 * hides the buttons again. Entering the game is gated on the PlayerPrefs-backed AgreePrivetePolicy
 * flag.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;

namespace Start
{
    public class StartPanel : MonoBehaviour
    {
        public ButtonClick buttonClick;
        public Transform GongGaoPanel;
        public Transform AboutPanel;
        public Transform HelpPanel;
        public Transform CdKeyPanel;
        public Text uidText;
        public Transform StartBtn;

        public Transform SetBtn;
        public Transform CloseBtn;
        public OnLineBag onLineBag;
        public Activity activity;
        public Mail mail;
        public Transform btn360;
        /// <summary>
        /// Reset only in Awake, so the public-message request in ShowStart fires at most once per
        /// component lifetime, even across repeated enables.
        /// </summary>
        bool isShowed = false;
        public Image Image_Choose;
        bool isChoose = false;
        /// <summary>
        /// Makes Update log its marker only on the first frame.
        /// </summary>
        bool isStartLogged = false;
        void Awake()
        {
            Debug.Log("start awake");
            EventTriggerListener.Get(CloseBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, SetExitGame);
            EventTriggerListener.Get(StartBtn.GetChild(0).gameObject).SetEventHandle(EnumTouchEventType.OnClick, StartGame);
            EventTriggerListener.Get(btn360.GetChild(0).gameObject).SetEventHandle(EnumTouchEventType.OnClick, SetLandScape);

            isShowed = false;

            // A true channel check forces strict pricing; otherwise the flag is copied from
            // AldeniaManager.
            if (AldeniaManager.self.JudgeChannel())
            {
                UiMgr.Self.isStringentPrice = true;
            }
            else
            {
                UiMgr.Self.isStringentPrice = AldeniaManager.self.IsStringentPrice;
            }

        }

        void Start()
        {
            // Writes agreement as true to PlayerPrefs on every Start, so the start button works
            // without the player ticking the box first.
            AgreePrivetePolicy = true;
            Image_Choose.enabled = true;
            Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);

            UiMgr.Self.uId = LAldenia.Instance.UID;
            uidText.text = "玩家编号：" + LAldenia.Instance.UID;
            // Offline players get the OnLineBag popup instead; both of its buttons also end in
            // InitOperator.
            if (Payment.self.GetIsHavaInternet())
            {

                Payment.self.InitOperator();
            }
            else
            {
                onLineBag.gameObject.SetActive(true);
            }

            // True only when the pay type string contains "CHANNEL".
            UiMgr.Self.isCanShowBigCharge = Payment.self.GetPayType().Contains("CHANNEL");
            UiMgr.Self.isLogin360 = false;
            // Called again here, but its return value is not used.
            AldeniaManager.self.JudgeChannel();


            // Either flag marks saveBuyThLib and saves at once.
            if (Payment.self.GetIsCT() || UiMgr.Self.isDianXin)
            {
                Data.self.saveBuyThLib = true;
                Data.self.SetSaveData();
            }


            if (AldeniaManager.self.GetIsShowGongGao())
            {
                GongGaoPanel.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// OnEnable and OnDisable must pair up: each adds one entry to UiPos and one to
        /// PanelAction, and each removes the last entry of both.
        /// </summary>
        void OnEnable()
        {
            StartCoroutine(ShowStart());
            UiMgr.Self.UiPos.Add(LogUiPos.start);
            UiMgr.Self.PanelAction.Add(delegate
            {
                SetExitGame(gameObject, null, null);
            });
        }

        void OnDisable()
        {
            if (UiMgr.Self.UiPos.Count >= 1)
            {
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            }
            if (UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
            // Hiding the buttons here lets ShowStart reveal them freshly after its delay on the
            // next enable. A coroutine started on this component stops when the object is
            // deactivated, so disabling within 2.5 s leaves them hidden until the next enable.
            StartBtn.gameObject.SetActive(false);
            SetBtn.gameObject.SetActive(false);
            CloseBtn.gameObject.SetActive(false);
            btn360.gameObject.SetActive(false);
            mail.gameObject.SetActive(false);
            activity.gameObject.SetActive(false);
        }

        void Update()
        {
            if (!isStartLogged)
            {
                Debug.Log("ULOGstart");
                isStartLogged = true;
            }
        }

        IEnumerator ShowStart()
        {
            // The buttons appear only after this wait; mail stays hidden while activity is shown.
            yield return new WaitForSeconds(2.5f);
            StartBtn.gameObject.SetActive(true);
            SetBtn.gameObject.SetActive(true);
            CloseBtn.gameObject.SetActive(true);
            mail.gameObject.SetActive(false);
            activity.gameObject.SetActive(true);

            // The 360 button appears only on a QHO build with SanLiuLing present and no 360 login;
            // Start resets isLogin360 to false.
            if (Data.self.buildType == BuildType.QHO && SanLiuLing.self != null)
            {
                if (!UiMgr.Self.isLogin360)
                {
                    btn360.gameObject.SetActive(true);
                }
            }

            // Requires internet, saveYiMao to be false, and no earlier request from this
            // component.
            if (Payment.self.GetIsHavaInternet() && !Data.self.saveYiMao && !isShowed)
            {
                isShowed = true;
                getPublicMessage();
            }
            UiMgr.Self.ShowGift(true);
            ADMgr.ShowThirdAdView(ADPos.封面X);

            // MissionOrderCensor is optional on AldeniaManager and is processed only when present.
            MissionOrderCensor moc = AldeniaManager.self.GetComponent<MissionOrderCensor>();
            if (moc != null)
            {
                moc.ProcessMissionOrder();
            }

            // Re-stores agreement as true and syncs the checkmark, overriding any toggle made
            // during the delay.
            AgreePrivetePolicy = true;
            RefreshLegalToogle();
        }

        /// <summary>
        /// Without agreement it shows a tip and stays put; otherwise it hides this panel, flags
        /// sgPanel, opens role selection and plays button clip 2.
        /// </summary>
        void StartGame(GameObject _listener, object _args, params object[] _params)
        {
            if (!AgreePrivetePolicy)
            {
                UiMgr.Self.panelShowTips.ShowWordTips("请阅读并勾选下方的游戏用户协议及隐私保护指引，即可进入游戏", -100f);
                return;
            }
            gameObject.SetActive(false);
            UiMgr.Self.sgPanel.beShowSg = true;
            UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[2]);
        }

        void SetExitGame(GameObject _listener, object _args, params object[] _params)
        {
            Payment.self.ExitGame();
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
        }
        public void HideBtn360()
        {
            btn360.gameObject.SetActive(false);
        }
        public void SetLandScape(GameObject _listener, object _args, params object[] _params)
        {
            SanLiuLing.self.SetLandScape();
        }

        public void Login()
        {
            AnZhi.self.Login();
        }

        /// <summary>
        /// Sends the same payload format as Mail.SetMail, then asks AldeniaManager for the activity
        /// UI.
        /// </summary>
        void getPublicMessage()
        {
            AldeniaManager.self.setActivityUI(0, Data.self.saveDayPayRmbNum, Data.self.saveAllPayRmbNum, Data.self.savePassChapterI + 1, GetCurPlayerItemID() + "_1_" + Data.self._savePlayers[Data.self.curPlayerI].level + ",3_" + Data.self.saveBeStrongNum + "_0");
            AldeniaManager.self.getAcyivityUI();
        }

        /// <summary>
        /// Same index-to-id mapping as in Mail; unknown indices log and return -1.
        /// </summary>
        int GetCurPlayerItemID()
        {
            int i = Data.self.curPlayerI;
            int itemId = -1;
            switch (i) {
                case 0:
                itemId = 5;
                break;
                case 1:
                itemId = 6;
                break;
                case 2:
                itemId = 7;
                break;
                case 3:
                itemId = 35;
                break;

            }

            if(itemId == -1){
                Debug.Log("Data.self.curPlayerI is error!");
            }
            return itemId;
        }


        /// <summary>
        /// In the editor the page opens as a URL; on a device the jump goes through
        /// UserAgent.UserJumpAPI.
        /// </summary>
        public void OnClicklegalProvisions()
        {
            if (Application.isEditor)
            {
                string url = "http://privacy.example/user_privacy.html";
                Application.OpenURL(url);
            }
            else
            {
                UserAgent.UserJumpAPI.jumpUserServerPage();
            }
        }

        public void OnClickPolicyDetail()
        {
            if (Application.isEditor)
            {
                string url = "http://privacy.example/privacy_protection.html";
                Application.OpenURL(url);
            }
            else
            {
                UserAgent.UserJumpAPI.jumpUserprivacyPage();
            }
        }

        /// <summary>
        /// Flips the stored flag and logs the new value; unticking shows the same tip that
        /// StartGame uses, and the checkmark then follows the flag.
        /// </summary>
        public void OnClickPolicyChange()
        {
            AgreePrivetePolicy = !AgreePrivetePolicy;
            Debug.LogError(AgreePrivetePolicy);

            if (!AgreePrivetePolicy)
            {
                UiMgr.Self.panelShowTips.ShowWordTips("请阅读并勾选下方的游戏用户协议及隐私保护指引，即可进入游戏", -100f);
            }

            RefreshLegalToogle();
        }

        public void RefreshLegalToogle()
        {
            Image_Choose.enabled = AgreePrivetePolicy;
        }

        /// <summary>
        /// Backed by PlayerPrefs key "AgreePrivatePolicy": 1 means agreed, and a missing key reads
        /// as 0, meaning not agreed. The setter saves to disk immediately.
        /// </summary>
        public bool AgreePrivetePolicy
        {
            get
            {
                return 1 == PlayerPrefs.GetInt("AgreePrivatePolicy", 0);
            }
            set
            {
                PlayerPrefs.SetInt("AgreePrivatePolicy", value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }
    }
}
