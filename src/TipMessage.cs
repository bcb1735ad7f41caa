/*
 * A reusable dialog shows a message with a sure button, a close object and an optional second
 * button. Each show method activates the dialog, sets the captions and stores the callbacks. The
 * click handlers wired in Awake hide the dialog first and then run the stored callback. While
 * enabled, the dialog adds a closing action to the shared UiMgr.Self.PanelAction list and removes
 * the last entry on disable. That removal assumes panels close in the reverse order they opened.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipMessage : MonoBehaviour
{
    public Text messageText;
    [System.NonSerialized]
    public Action actionSure;
    [System.NonSerialized]

    public Action actioNo;

    public Button sureBtn;
    public Button buyByDiamondBtn;
    public Text buyByDiamondText;
    public Text SureBtnText;
    public GameObject close;
    public GameObject sure;
    public GameObject diamond;
    private void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, OnBack);
        EventTriggerListener.Get(sure).SetEventHandle(EnumTouchEventType.OnClick, OnSure);
        EventTriggerListener.Get(diamond).SetEventHandle(EnumTouchEventType.OnClick, diamondBuyBtn);
    }

    void OnEnable()
    {
        // The entry dismisses the dialog exactly like the close object, including running actioNo.
        UiMgr.Self.PanelAction.Add(() =>
        {
            OnBack(gameObject, null);
        });
    }

    void OnDisable()
    {
        // The guard avoids an exception on an empty list. It removes the last entry, which is this
        // dialog's own only if panels closed in stack order.
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    /// <summary>
    /// 普通消息提示框
    /// </summary>
    public void showTips(string s, string buyBtnName, Action act, Action actno = null)
    {
        gameObject.SetActive(true);
        // Only the sure and close paths stay reachable; diamondBuyAction keeps any earlier value,
        // but its button is hidden.
        buyByDiamondBtn.gameObject.SetActive(false);
        SureBtnText.text = buyBtnName;
        messageText.text = s;
        actionSure = act;
        actioNo = actno;
    }
    /// <summary>
    /// Boss扫荡提示购买次数处理机制
    /// </summary>
    /// <param name="costNum">花钻石奖杯升级扫荡次数</param>
    /// <param name="s">提示文本</param>
    public void showBossSweepBuy(int costNum, string s, Action sureAct, Action diamondAct, Action actno = null)
    {
        gameObject.SetActive(true);
        buyByDiamondBtn.gameObject.SetActive(true);
        // For example, costNum 30 gives the caption "钻石升级(30钻)".
        buyByDiamondText.text = "钻石升级(" + costNum.ToString() + "钻)";
        SureBtnText.text = "是";
        messageText.text = s;
        actionSure = sureAct;
        diamondBuyAction = diamondAct;
        actioNo = actno;
    }

    /// <summary>
    /// // bool IsDiamond 是否是钻石购买，不是则是钱币购买
    /// </summary>
    public void showDiamondBuy(bool IsDiamond, int costNum, string s, Action sureAct, Action diamondAct, Action actno = null)
    {
        gameObject.SetActive(true);
        buyByDiamondBtn.gameObject.SetActive(true);
        // The flag only picks the currency suffix: costNum 6 yields "6钻石购买" or "6元购买".
        if (IsDiamond)
        {
            buyByDiamondText.text = costNum.ToString() + "钻石购买";
        }
        else
        {
            buyByDiamondText.text = costNum.ToString() + "元购买";
        }
        SureBtnText.text = "继续游戏";
        messageText.text = s;
        actionSure = sureAct;
        diamondBuyAction = diamondAct;
        actioNo = actno;
    }
    /// <summary>
    /// 回来，游戏更新提示
    /// </summary>
    public void showDownLoadTips(string s, Action sureAct, Action cancelAct = null, Action actno = null)
    {
        gameObject.SetActive(true);
        buyByDiamondBtn.gameObject.SetActive(true);
        buyByDiamondText.text = "确定";
        SureBtnText.text = "取消";
        messageText.text = s;
        // The roles are swapped here. The diamond button, captioned "确定", runs sureAct, and the
        // sure button, captioned "取消", runs cancelAct.
        actionSure = cancelAct;
        diamondBuyAction = sureAct;
        actioNo = actno;
    }
    /// <summary>
    /// Set by the three show methods that display the diamond button and run when it is clicked.
    /// </summary>
    Action diamondBuyAction;
    private void diamondBuyBtn(GameObject _listener, object _args, params object[] _params)
    {
        // The dialog is hidden before the callback runs, so a callback that calls a show method
        // again leaves the dialog open. Hiding also triggers OnDisable, which pops the panel
        // action.
        gameObject.SetActive(false);
        if (diamondBuyAction != null)
        {
            diamondBuyAction();
        }
    }
    private void OnSure(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
        if (actionSure != null)
        {
            actionSure();
        }
    }
    private void OnBack(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
        if (actioNo != null)
        {
            actioNo();
        }
    }

}
