/*
 * Drives the death panel. On enable it decides whether this revive is free or costs diamonds and
 * shows the matching cost button. If the revive is not free, it may also show the limited-time
 * offer, the pet bag button or a gift popup. The revive button either uses up the free revive,
 * storing the matching flag in saved data, or spends reLiveCostDiamond; when that spend fails it
 * falls back to a purchase whose success callback retries the spend. The strong button opens role
 * or weapon selection depending on max level, and close loads the "Clear" scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// 游戏走A死亡界面
public class DeadPanel : MonoBehaviour
{
    // 免费复活花费按钮
    public Transform freeTF;

    // 钻石复活花费按钮
    public Transform diamondTF;

    // 钻石复活所需消耗
    public int reLiveCostDiamond;

    /// <summary>
    /// Played on each successful revive, whether it was free or paid.
    /// </summary>
    public AudioClip resurgenceClip;

    // 包裹按钮
    public SG_PET_Bags sg_petbagTF;

    // 关闭按钮
    public GameObject close;

    // 变强按钮
    public GameObject strong;

    // 复活按钮
    public GameObject fuhuo;

    // 是否免费
    private bool isFree;

    // 注册按钮监听
    void Awake()
    {
        // Handlers are registered once here and stay attached across later enable and disable
        // cycles.
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Close);
        EventTriggerListener.Get(strong).SetEventHandle(EnumTouchEventType.OnClick, BecomeStrong);
        EventTriggerListener.Get(fuhuo).SetEventHandle(EnumTouchEventType.OnClick, Relive);
    }

    void OnEnable()
    {
        // GetIsShowFree must run before SetBtn, because SetBtn only reads isFree.
        GetIsShowFree();
        SetBtn();

        // A free revive skips all the upsell popups below.
        if (isFree)
        {
            return;
        }

        // saveIsFirstDead is set by Relive when a levelled character uses its free revive, so the
        // time-limit offer only appears on later deaths.
        if (Data.self.saveIsFirstDead)
        {
            ShowTimeLimit();
        }

        if (UiMgr.Self.isShowBtnInWin)
        {
            sg_petbagTF.gameObject.SetActive(true);
        }

       
        // The gift is shown only when no teach panel, no time-limit offer and no double gift is
        // up. ShowFreeBag0 is called last and may itself open the double gift, so the order of
        // these tests matters.
        if (!UiMgr.Self.teachPanel.gameObject.activeSelf && !UiMgr.Self.timeLimit.gameObject.activeSelf
            && !UiMgr.Self.doubleGift.ShowFreeBag0() )
        {
            UiMgr.Self.ShowGift(true);
        } 
    }

    //设置按钮
    private void SetBtn()
    {
        freeTF.gameObject.SetActive(isFree);
        diamondTF.gameObject.SetActive(!isFree);
    }

    // 获得复活方式
    private void GetIsShowFree()
    {
        // Level 0 or below is free until the resurgence teach is done. Level 1 up to
        // RoleMaxlevel-1 is free once if isStartOwn, and free every time otherwise. Max level is
        // never free. Example: level 3, max 10, isStartOwn true and saveIsFirstDead false gives a
        // free revive.
        if (Data.self._savePlayers[Data.self.curPlayerI].level <= 0)
        {
            isFree = !Data.self.saveIsTeachResurgence;
        }
        else if (
            Data.self._savePlayers[Data.self.curPlayerI].level > 0
            && Data.self._savePlayers[Data.self.curPlayerI].level <
            UiMgr.Self.PlayerProperty[Data.self.curPlayerI].RoleMaxlevel)
        {
            if (Player.self.isStartOwn)
            {
                isFree = !Data.self.saveIsFirstDead;
            }
            else
            {
                isFree = true;
            }
        }
        else
        {
            isFree = false;
        }
    }


    // 显示角色4限时钻石
    private void ShowTimeLimit()
    {
        // Character index 3 never gets the offer, and neither does any character that already owns
        // weapon slot 3.
        if (Data.self.curPlayerI == 3)
        {
            return;
        }
        if (Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[3].isHave)
        {
            return;
        }
        if (UiMgr.Self.isShowRMBAfterDead)
        {
             UiMgr.Self.timeLimit.ShowRMB();
        }
    }

    // 变强按钮
    private void BecomeStrong(GameObject _listener, object _args, params object[] _params)
    {
        // Below max level the current character is opened in role select; at max level its current
        // weapon is opened in weapon select. Both paths log the page jump with uId.
        int playerI = Data.self.curPlayerI;
        if (Data.self._savePlayers[playerI].level < UiMgr.Self.PlayerProperty[playerI].RoleMaxlevel)
        {
            PageLog log = new PageLog();
            log.type = 2;
            log.OriPage = "死亡界面";
            log.GoalPage = "人物选择";

            log.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(log);
            UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(playerI);
        }
        else
        {
            PageLog log = new PageLog();
            log.type = 2;
            log.OriPage = "死亡界面";
            log.GoalPage = "武器选择";

            log.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(log);
            UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
            UiMgr.Self.weaponSelectPanel.moveWeapon.ShowWeapon(Data.self._savePlayers[Data.self.curPlayerI].weaponI);
        }
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        // Switches to menu background music because the player is leaving the fight for a menu.
        Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);
    }

    // 复活按钮
    private void Relive(GameObject _listener, object _args, params object[] _params)
    {
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        // Both teach steps are marked done, whichever revive path follows.
        UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Dead);
        UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Resurgence);
        if (isFree)
        {
            // Levelled characters use up the first-death flag and level 0 uses the tutorial flag.
            // GetIsShowFree reads these same flags, so the next death costs diamonds.
            if (Data.self._savePlayers[Data.self.curPlayerI].level > 0)
            {
                Data.self.saveIsFirstDead = true;
            }
            else
            {
                Data.self.saveIsTeachResurgence = true;
            }

            // The flag is saved right away; the revive itself happens one second later.
            Data.self.SetSaveData();
            Tool.SetCoroutine(UiMgr.Self, () =>
            {
                Player.self.SetRevive();
                // The free revive restores half health; the paid revive in ConsumeDiamondCost does
                // not call SetHp.
                Player.self.SetHp(0.5f);
            }, 1);
            Data.self.SetPlaySpeakAC(resurgenceClip);
            Data.self.SetPlayBgAC(UiMgr.Self.gameBgAudioClip);
            UiMgr.Self.deadTop.gameObject.SetActive(false);
        }
        else
        {
            // 钻石不够需要购买
            int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(reLiveCostDiamond - Data.self.saveDiamond);
            // 消耗成功
            // 失败进入购买流程
            if (! ConsumeDiamondCost())
            {
                // sdkId was picked from the shortfall: a cost of 50 with 30 diamonds held asks for
                // a pack covering 20. With IsSecondSure a confirmation showing the price comes
                // first; otherwise the purchase starts directly.
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    SecondSure.self.setProperty(secondSureType.Diamond,
                        UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () => { DiamondBuy(sdkId); }, null);
                }
                else
                {
                    DiamondBuy(sdkId);
                }
            }
        }
    }

    // 钻石购买
    private void DiamondBuy(int sdkId)
    {
        // Only on payment success is the pack credited through CoinDiamondBuyBack and the charge
        // logged. The spend is then retried, and its result is not checked.
        Payment.self.SetBuy(sdkId, () =>
        {
            UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);

            // 打点用，充值
            ChargeLog log = new ChargeLog(sdkId, 0);
            Logment.self.setCharge(log);
            // 打点

            // 消耗流程
            ConsumeDiamondCost();
        });
    }

    // 消耗钻石的流程
    private bool ConsumeDiamondCost()
    {
        // The return value of SetUseDiamond decides the outcome. On false nothing here changes,
        // and Relive starts the purchase flow.
        if (Data.self.SetUseDiamond(reLiveCostDiamond))
        {
            Tool.SetCoroutine(UiMgr.Self, () =>
            {
                Player.self.SetRevive();
            }, 1);
            Data.self.SetPlaySpeakAC(resurgenceClip);

            // 打点用
            int itemType = 8;
            int itemUpType = 1;
            int itemId = 100;
            int levelIs = 1;
            int level = 8;
            int weaponId = 1;
            // This spend is always logged with the same fixed field values set just above.
            ConsumeLog log = new ConsumeLog(itemType, itemUpType, itemId, levelIs, level, weaponId);
            Logment.self.setConsumeLog(log);
            // 打点

            Data.self.SetPlayBgAC(UiMgr.Self.gameBgAudioClip);
            UiMgr.Self.deadTop.gameObject.SetActive(false);
            return true;
        }
        return false;
    }

    // 关闭
    private void Close(GameObject _listener, object _args, params object[] _params)
    {
        // The in-game HUD is hidden before the return coroutine starts.
        UiMgr.Self.gamePanel.gameObject.SetActive(false);

        StartCoroutine(StartGoBackCapter());
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
    }

    // 返回大地图界面
    private IEnumerator StartGoBackCapter()
    {
        // The game is marked over and both pools are hidden before loading, so nothing from the
        // level stays visible.
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        Data.self.SetDeathLog();
        UiMgr.Self.loadPanel.gameObject.SetActive(true);
        Coroutine LoadCoroutine = StartCoroutine(UiMgr.Self.loadPanel.StartLoadScene("Clear"));
        // Waits for the "Clear" scene load to finish before restoring menu music, hiding deadTop
        // and opening role select.
        yield return LoadCoroutine;

        Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);
        UiMgr.Self.deadTop.gameObject.SetActive(false);
        UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
    }
}
