/*
 * Purchase panel for the saveWeaponBag bag. OpenPanel logs a page visit and shows the panel. While
 * it is shown, the game is paused if gamePanel is active, and a Back closure sits in
 * UiMgr.Self.PanelAction; OnDisable undoes both. The buy button logs the click and starts
 * Payment.SetBuy. On success, DataProcess grants five weapons and saves, then the charge is logged
 * and the panel closes. isPopOther decides whether closing plays the selection voice and calls
 * ShowGift.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Attributes;
using UnityEngine.EventSystems;

public class WGPanel : MonoBehaviour {
    /// <summary>
    /// OpenPanel sets this on every call: the parameterless overload passes true, and WGBtn passes
    /// false.
    /// </summary>
    private bool isPopOther=true;
    [SerializeField]
    private int SdkId;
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
    }
    void OnDisable()
    {
        // Drops the newest entry to match the Add in OnEnable. The count check avoids removing
        // from an empty list.
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            TimeScale.SetPause(false);
        }
    }

    void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        PageLog pl = new PageLog();
        pl.type = 2;
        pl.OriPage = "神器套装礼包界面";
        pl.GoalPage = "购买按钮";
        pl.remark = UiMgr.Self.uId;
        Loger.Logment.self.setPageGoto(pl);
        Buy();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }
    void Buy()
    {
        // Only a success callback is given, so a failed payment leaves the panel open.
        Payment.self.SetBuy(SdkId, () =>
        {
            DataProcess();

            ChargeLog log = new ChargeLog(SdkId,0);
            Loger.Logment.self.setCharge(log);
            this.gameObject.SetActive(false);
           
        });
    }
    /// <summary>
    /// Static, so it runs without a panel instance. Each weapon becomes owned, loses isTempUse and
    /// is raised to at least level 3. Stage resets to 1 only when the level is raised: a weapon at
    /// level 5 keeps level and stage, while one at level 1 becomes level 3, stage 1.
    /// </summary>
    public static void DataProcess()
    {
        #region 武器处理
        //瑟提尔的弯刀  id=3
        Data.self._savePlayers[0].saveWeapons[2].isHave = true;
        if (Data.self._savePlayers[0].saveWeapons[2].isTempUse) {
            Data.self._savePlayers[0].saveWeapons[2].isTempUse = false;
        }
        if (Data.self._savePlayers[0].saveWeapons[2].weaponLevel < 3) {
            Data.self._savePlayers[0].saveWeapons[2].weaponLevel = 3;
            Data.self._savePlayers[0].saveWeapons[2].weaponStageI = 1;
        }
            


        //帕帕咖佬寸  id=4
        Data.self._savePlayers[1].saveWeapons[1].isHave = true;
        if (Data.self._savePlayers[1].saveWeapons[1].isTempUse) {
            Data.self._savePlayers[1].saveWeapons[1].isTempUse = false;
        }
        if (Data.self._savePlayers[1].saveWeapons[1].weaponLevel < 3) {
            Data.self._savePlayers[1].saveWeapons[1].weaponLevel = 3;
            Data.self._savePlayers[1].saveWeapons[1].weaponStageI = 1;
        }
        
        //咯啦批发榔头  id=5
        Data.self._savePlayers[1].saveWeapons[2].isHave = true;
        if (Data.self._savePlayers[1].saveWeapons[2].isTempUse) {
            Data.self._savePlayers[1].saveWeapons[2].isTempUse = false;
        }
        if (Data.self._savePlayers[1].saveWeapons[2].weaponLevel < 3) {
            Data.self._savePlayers[1].saveWeapons[2].weaponLevel = 3;
            Data.self._savePlayers[1].saveWeapons[2].weaponStageI = 1;
        }

        //西门造的炮打天鹅   id=6
        Data.self._savePlayers[2].saveWeapons[1].isHave = true;
        if (Data.self._savePlayers[2].saveWeapons[1].isTempUse) {
            Data.self._savePlayers[2].saveWeapons[1].isTempUse = false;
        }
        if (Data.self._savePlayers[2].saveWeapons[1].weaponLevel < 3) {
            Data.self._savePlayers[2].saveWeapons[1].weaponLevel = 3;
            Data.self._savePlayers[2].saveWeapons[1].weaponStageI = 1;
        }
        
        //杰登的魔法杖   id=7
        Data.self._savePlayers[2].saveWeapons[2].isHave = true;
        if (Data.self._savePlayers[2].saveWeapons[2].isTempUse) {
            Data.self._savePlayers[2].saveWeapons[2].isTempUse = false;
        }
        if (Data.self._savePlayers[2].saveWeapons[2].weaponLevel < 3) {
            Data.self._savePlayers[2].saveWeapons[2].weaponLevel = 3;
            Data.self._savePlayers[2].saveWeapons[2].weaponStageI = 1;
        }
        
        // The flag is set before saving, so WGBtn hides the button and ignores clicks from now on.
        Data.self.saveWeaponBag = true;
        Data.self.SetSaveData();
        if (TopComponent.self != null)
        {
            TopComponent.self.updateStrengthTotal();
        }
        
        // Only one bag view is refreshed; the role select panel is checked first.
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
        }
        // Opened from WGBtn (isPopOther false), closing just hides the panel with no voice and no
        // ShowGift.
        if (isPopOther) {
            UiMgr.Self.ShowGift(false);
        }
    }
    /// <summary>
    /// Default entry for chained pop-ups, whose Back calls ShowGift(false).
    /// </summary>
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
        pl.GoalPage = "神器套装";
        pl.remark = UiMgr.Self.uId;
        Loger.Logment.self.setPageGoto(pl);
        this.gameObject.SetActive(true);
    }
}
