/*
 * openPanel stores whether closing should go on to the gift panel, logs a visit from the current
 * page and shows the panel. Back, reached from the close button or from the PanelAction entry,
 * hides the panel and then calls UiMgr.Self.ShowGift(false) if that flag was true. The buy button
 * logs the click, plays the button sound and hands Payment.self.SetBuy a callback that grants VIP
 * through DataProcess, logs the charge and hides the panel. DataProcess is static and saves at
 * once, so it needs no panel instance.
 */
using UnityEngine;

/// <summary>
/// VIP panel (charge 30): pauses the game while open during play and registers a back action with
/// UiMgr, as XCPanel does.
/// </summary>
public class VIPPanel : MonoBehaviour
{
    private readonly int sdkId = 30;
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
            // The pause depends on the game panel being shown at enable time, and OnDisable checks
            // that same panel again before it unpauses.
            TimeScale.SetPause(true);
        }
        UiMgr.Self.PanelAction.Add(() =>
        {
            Back(gameObject, null);
        });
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
        pl.OriPage = "至尊VIP界面";
        pl.GoalPage = "购买按钮";
        pl.remark = UiMgr.Self.uId;
        Loger.Logment.self.setPageGoto(pl);
        Payment.self.SetBuy(sdkId, () =>
        {
            DataProcess();
            ChargeLog log = new ChargeLog(sdkId, 0);
            Loger.Logment.self.setCharge(log);
            gameObject.SetActive(false);
        });
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }

    // 同AchievePanel的"39"
    public static void DataProcess()
    {
        Data.self.saveIsVip3 = true;
        // 上次领取日设为昨天，今天的VIP奖励可领
        Data.self.saveGotVipAwardDay = System.DateTime.Now.DayOfYear - 1;
        Data.self.SetSaveData();
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
        if (isPopOther)
        {
            UiMgr.Self.ShowGift(false);
        }
    }

    public void openPanel(bool isPopOther)
    {
        this.isPopOther = isPopOther;
        PageLog pl = new PageLog();
        pl.type = 2;
        pl.OriPage = UiMgr.Self.GetCurPage();
        pl.GoalPage = "至尊VIP";
        pl.remark = UiMgr.Self.uId;
        Loger.Logment.self.setPageGoto(pl);
        gameObject.SetActive(true);
    }
}
