using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every panel of the UI and the values they share: the screen stack (UiPos), the back-key
/// stack (PanelAction), the gift pop-up chain, audio clips and the role, pet and dialogue tables.
/// </summary>
public class UiMgr : MonoBehaviour
{
    public static UiMgr Self;

    #region 面板
    public Start.StartPanel startPanel;
    public GamePanel.GamePanel gamePanel;
    public PetSelect.PetSelectPanel petSelectPanel;
    public RoleSelect.RoleSelectPanel roleSelectPanel;
    public WeaponSelect.WeaponSelectPanel weaponSelectPanel;
    public Mall.MallCenter mallCenter;
    public DoubleGift.DoubleGift doubleGift;
    public LoadPanel loadPanel;
    public DeadTop deadTop;
    public TeachPanel teachPanel;
    public TipPanel tipPanel;
    public AchievePanel achievePanel;
    public XCPanel xcPanel;
    public XGPanel xgPanel;
    public WGPanel wgPanel;
    public VIPPanel vipPanel;
    public SGPanel sgPanel;
    public SecondSure secondSurePanel;
    public PanelShowTips panelShowTips;
    public PickUpPanel pickUpPanel;
    public TimeLimit timeLimit;
    public UpSuccessPanel upSuccessPanel;
    public Transform GameWinPanelTF;
    public Dialogue dialogue;
    #endregion

    #region 音效
    public AudioClip uiBgAudioClip, uiBackBtnAudioClip, gameBgAudioClip, upGradeAudioClip, SelectAudioClip, BagAudioClip;
    public AudioClip[] uiBtnAudioClip;
    public AudioClip[] petAudioClip;   // one a pet
    public AudioClip[] roleAudioClip;  // one a role
    #endregion

    public PlayerPropertyData[] PlayerProperty;  // one a role
    public upPetNeedCost[] upPetCost;            // one a pet
    public UselessData[] uselessData;            // one a role
    public PlayerDialogue[] PlayerDialogues;     // one a chapter

    [NonSerialized]
    public List<LogUiPos> UiPos = new List<LogUiPos>();
    // Back-key actions: each panel pushes one when shown and pops it when hidden.
    [NonSerialized]
    public List<Action> PanelAction = new List<Action>();
    [NonSerialized]
    public string uId;
    [NonSerialized]
    public bool isLogin360, isDianXin, isStringentPrice, isCanShowBigCharge, IsAutoFight;
    [NonSerialized]
    public bool isCanBack = true;
    [NonSerialized]
    public float curRemainGameTime;

    bool isCheckTime;
    // Index in AldeniaManager.showGifts of the gift last opened by ShowGift.
    int lastGiftI = -1;

    public bool IsSecondSure => AldeniaManager.self.IsSecondSure;
    public bool IsCanPopUp => AldeniaManager.self.IsCanPopUp;
    // Server flag "isShowInGamenew": bag buttons in game screens.
    public bool isShowBtnInWin => AldeniaManager.self.IsShowInGame;
    // Server flag "isPlayerGiftnew": the role offer after a death.
    public bool isShowRMBAfterDead => AldeniaManager.self.IsPlayerGift;

    [Serializable]
    public class PlayerPropertyData
    {
        public int RoleMaxlevel;
    }

    [Serializable]
    public class UselessData
    {
        public int FightingPower;
    }

    public enum DialogueEnum { StartDia, EndDia, BossDia }

    // Index into Dialogue.dialogheHeadIma.
    public enum SpeakerEnum { Player, Robot }

    [Serializable]
    public class WordWithEnum
    {
        public string word;
        public SpeakerEnum speaker;
    }

    [Serializable]
    public class PlayerDialogue
    {
        public WordWithEnum[] start;
        public WordWithEnum[] end;
        public WordWithEnum[] boss;
    }

    void Awake()
    {
        Self = this;
    }

    void Update()
    {
        // Android's back key runs the action of the panel on top.
        if (Input.GetKeyDown(KeyCode.Escape) && isCanBack && PanelAction.Count > 0)
        {
            PanelAction[PanelAction.Count - 1]();
        }
        if (isCheckTime)
        {
            curRemainGameTime -= Tool.deltaTime;
            if (curRemainGameTime <= 0)
            {
                curRemainGameTime = 0;
                isCheckTime = false;
            }
        }
    }

    /// <summary>
    /// Starts the countdown of a limited-time chapter.
    /// </summary>
    public void StartCheckTime()
    {
        curRemainGameTime = ChapterMgr.self.mainChapters[Data.self.curChapterI].limitTime;
        isCheckTime = true;
    }

    /// <summary>
    /// Opens the next gift of the screen on top of UiPos whose panel exists and is not bought.
    /// Each order is one = LogUiPos, two = Data.GiftType. isFirst starts at the head of the list;
    /// false goes on after the gift last opened (a gift panel closing calls ShowGift(false)).
    /// </summary>
    public void ShowGift(bool isFirst)
    {
        if (UiPos.Count == 0)
        {
            return;
        }
        List<AldeniaManager.Order> gifts = AldeniaManager.self.showGifts;
        int pos = (int)UiPos[UiPos.Count - 1];
        for (int i = isFirst ? 0 : lastGiftI + 1; i < gifts.Count; i++)
        {
            if (gifts[i].one != pos)
            {
                continue;
            }
            Data.GiftType type = (Data.GiftType)gifts[i].two;
            if (type == Data.GiftType.SQTZ && wgPanel != null && !Data.self.saveWeaponBag)
            {
                wgPanel.OpenPanel(true);
            }
            else if (type == Data.GiftType.XCWZLB && xcPanel != null && !Data.self.saveXiangchengBag)
            {
                xcPanel.OpenPanel(true);
            }
            else if (type == Data.GiftType.XGTHLB && xgPanel != null && !Data.self.saveXiaoguoBag)
            {
                xgPanel.OpenPanel(true);
            }
            else if (type == Data.GiftType.ZZVIP && vipPanel != null && !Data.self.saveIsVip3)
            {
                vipPanel.openPanel(true);
            }
            else
            {
                continue;
            }
            lastGiftI = i;
            return;
        }
    }

    /// <summary>
    /// The reward sound after a free or bought bag.
    /// </summary>
    public void PlayAfterBuy()
    {
        Data.self.SetPlayEffectAC(upGradeAudioClip);
    }

    public void PlayBuyAudio(int playerI)
    {
        Data.self.SetPlaySpeakAC(roleAudioClip[playerI]);
    }

    /// <summary>
    /// The name of the screen on top of UiPos, for page logs.
    /// </summary>
    public string GetCurPage()
    {
        return UiPos.Count == 0 ? "" : UiPos[UiPos.Count - 1].ToString();
    }

    /// <summary>
    /// Fighting power of the current role: level x 100, its weapon's level x 50, and the buffs of
    /// the pet shown on the pet screen at its level.
    /// </summary>
    public void setFightingPower()
    {
        Data data = Data.self;
        Data.SavePlayer player = data._savePlayers[data.curPlayerI];
        float power = player.level * 100 + player.saveWeapons[player.weaponI].weaponLevel * 50;
        int petI = petSelectPanel.midPetCtl.tempSelectNum;
        Buff[] buffs = data.pets[petI].buffs;
        for (int i = 0; i < buffs.Length; i++)
        {
            power += data.GetBuffTotalNum(buffs, buffs[i].type, data.savePetLevels[petI]);
        }
        uselessData[data.curPlayerI].FightingPower = (int)power;
    }
}
