/*
 * Purchase panel for the saveXiaoguoBag bag, handled like XCPanel. It pauses a running game and
 * holds a Back closure in PanelAction while shown. Payment success runs DataProcess, logs the
 * charge and closes. DataProcess unlocks player 2 with a wing and two weapons, adds 15000 coins
 * and 50 diamonds, and unlocks and selects pet 2. It then adds the XG and PT SP entries, saves and
 * refreshes whichever bag view is open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class XGPanel : MonoBehaviour {
    [SerializeField]
    private int SdkId;
    private bool isPopOther;
    public GameObject close;
    public GameObject buy;
    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
    }
    void OnEnable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            TimeScale.SetPause(true);
        }
        UiMgr.Self.PanelAction.Add(() =>
        {
            Back(this.gameObject, null);
        });
        // Only a panel opened from XGBtn plays the bag voice; chained pop-ups stay silent.
        if (!isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.BagAudioClip);
        }
    }
    /// <summary>
    /// Unpauses and pops the closure that OnEnable added; the count check keeps an empty list
    /// untouched.
    /// </summary>
    void OnDisable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            TimeScale.SetPause(false);
        }
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }
    void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        PageLog pl = new PageLog();
        pl.type = 2;
        pl.OriPage = "小果土豪礼包界面";
        pl.GoalPage = "购买按钮";
        pl.remark = UiMgr.Self.uId;
        Loger.Logment.self.setPageGoto(pl);
        Buy();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }
    void Buy()
    {
        Payment.self.SetBuy(SdkId, () =>
        {

            DataProcess();

            ChargeLog log = new ChargeLog(SdkId,0);
            Loger.Logment.self.setCharge(log);
            this.gameObject.SetActive(false);
           
        });
    }
    public static void DataProcess()
    {
        #region 人物道具处理
        //帕帕咖佬
        if (Data.self._savePlayers[2].level<= 0) {
            Data.self._savePlayers[2].level= 1;
        }
        if(UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            // Preview and purchase sound run only on the role select screen, not during a game.
            if (!UiMgr.Self.gamePanel.gameObject.activeSelf) {
                UiMgr.Self.PlayBuyAudio(2);
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(2, false);


            }
        }
        
        Data.self._savePlayers[2].isHaveWing = true;
        Data.self._savePlayers[2].saveWeapons[1].isHave = true;
        Data.self._savePlayers[2].saveWeapons[2].isHave = true;
        Data.self.saveCoin += 15000;
        Data.self.saveDiamond += 50;
        #endregion
        #region 小龙处理
        if (Data.self.savePetLevels[2] < 1) {
            Data.self.savePetLevels[2] = 1;
        }
        // Kept from before the purchase: during a game the new pet is spawned only if none was
        // active (negative index).
        int oldPetI= Data.self.curPetI;
        Data.self.savePetI = 2;
        Data.self.saveXiaoguoBag = true;
        Data.self.addSP(Data.Temp_SP.XG);
        Data.self.addSP(Data.Temp_SP.PT);
        Data.self.SetSaveData();
        if (UiMgr.Self.gamePanel.gameObject.activeSelf&&oldPetI<0)
        {
            Data.self.curPetI = Data.self.savePetI;
            // Spawns the selected pet in the current game with its body visible.
            GameObject.Instantiate(Data.self.pets[Data.self.curPetI].gameObject).GetComponent<Pet>().SetShowBody(true);
        }
        #endregion
        #region 显示购买成果
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf) {
            UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();
        } else if (UiMgr.Self.weaponSelectPanel.gameObject.activeSelf) {
            UiMgr.Self.weaponSelectPanel.bagsCtl.SetBagShow();
        }
        #endregion
    }
    void Back(GameObject _listener, object _args, params object[] _params)
    {
        this.gameObject.SetActive(false);
        // For chained pop-ups on the role select screen, closing plays the selection voice and
        // shows the best unlocked player.
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf&&isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(GetBestPlayer());
        }
        if (isPopOther) {
            UiMgr.Self.ShowGift(false);
        }

    }
    /// <summary>
    /// Returns the highest player index with level at least 1, scanning 2, 1, 0, or 0 if none
    /// qualifies.
    /// </summary>
    int GetBestPlayer()
    {
        for (int i = 2; i >= 0; i--)
        {
            if (Data.self._savePlayers[i].level < 1)
                continue;
            return i;
        }
        return 0;
    }
    public void OpenPanel()
    {
        OpenPanel(true);
    }
    /// <summary>
    /// Stores the flag before activation so OnEnable and Back read the value for this opening.
    /// </summary>
    public void OpenPanel(bool isPopOther)
    {
        this.isPopOther = isPopOther;
        PageLog pl = new PageLog();
        pl.type = 2;
        pl.OriPage = UiMgr.Self.GetCurPage();
        pl.GoalPage = "小果土豪礼包";
        pl.remark = UiMgr.Self.uId;
        Loger.Logment.self.setPageGoto(pl);
        this.gameObject.SetActive(true);
    }
}
