/*
 * Purchase panel for the saveXiangchengBag bag, run the same way as WGPanel. Showing it pauses a
 * running game and adds a Back closure to PanelAction, and hiding it undoes both. A successful
 * purchase runs DataProcess: it unlocks player 1 with wing and weapon, adds 10000 coins, and
 * unlocks and selects pet 1. It then adds two SP entries, saves and refreshes the open bag view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class XCPanel : MonoBehaviour {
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
        // The bag voice plays only when opened from XCBtn. OpenPanel sets isPopOther before
        // SetActive(true), so the value here is current.
        if (!isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.BagAudioClip);
        }
    }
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
        pl.OriPage = "香橙王者礼包界面";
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
        //瑟提尔
        //貂蝉
        if (Data.self._savePlayers[1].level <= 0) {
            Data.self._savePlayers[1].level = 1;
        }
        if(UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            // The role preview and purchase sound play only on the role select screen outside a
            // game.
            if (!UiMgr.Self.gamePanel.gameObject.activeSelf) {
                UiMgr.Self.PlayBuyAudio(1);
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(1, false);
                
            }
        }
        
        Data.self._savePlayers[1].isHaveWing = true;
        Data.self._savePlayers[1].saveWeapons[1].isHave = true;
        Data.self.saveCoin += 10000;






        //勇者小龙
        if (Data.self.savePetLevels[1] < 1) {
            Data.self.savePetLevels[1] =1;
        }
        // Read before savePetI changes. A negative value means no pet was out, and only then is
        // the new pet spawned during a game.
        int oldPetI= Data.self.curPetI;
        Data.self.savePetI = 1;
        Data.self.saveXiangchengBag = true;
        Data.self.addSP(Data.Temp_SP.XC);
        Data.self.addSP(Data.Temp_SP.CM);

        Data.self.SetSaveData();
        if (UiMgr.Self.gamePanel.gameObject.activeSelf&&oldPetI<0)
        {
            Data.self.curPetI = Data.self.savePetI;
            // Spawns a copy of the pet prefab and shows its body, so the pet joins the running
            // game at once.
            GameObject.Instantiate(Data.self.pets[Data.self.curPetI].gameObject).GetComponent<Pet>().SetShowBody(true);
        }

       
     
        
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
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf&&isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
            // Brings the role preview back to the highest unlocked player after the pop-up closes.
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(GetBestPlayer());
        }
        if (isPopOther) {
            UiMgr.Self.ShowGift(false);
        }
          
    }
    /// <summary>
    /// Scans from index 2 down and returns the first player with level 1 or more. With levels 1, 0,
    /// 3 it returns 2; with none unlocked it falls back to 0.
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
    public void OpenPanel(bool isPopOther)
    {
        this.isPopOther = isPopOther;
        PageLog pl = new PageLog();
        pl.type = 2;
        pl.OriPage = UiMgr.Self.GetCurPage();
        pl.GoalPage = "香橙王者礼包";
        pl.remark = UiMgr.Self.uId;
        Loger.Logment.self.setPageGoto(pl);
        this.gameObject.SetActive(true);
    }
}
