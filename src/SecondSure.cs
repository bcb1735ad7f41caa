/*
 * setProperty builds the question text from priceOfGoods and passes it to
 * setDownloadByCarrierDataNetwork, which stores the two actions and shows the panel. The panel
 * hides before it runs either action, so an action may open this panel again with new actions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Price confirmation before a purchase: sure hides it and runs the sure action, close hides it and
/// runs the cancel action when there is one.
/// </summary>
public class SecondSure : MonoBehaviour
{
    public static SecondSure self;
    public Text tipText;
    public GameObject sureBtn;
    public GameObject closeBtn;
    private Action sureAct;
    private Action cancelAct;

    void Awake()
    {
        self = this;
        EventTriggerListener.Get(sureBtn).SetEventHandle(EnumTouchEventType.OnClick, Sure);
        EventTriggerListener.Get(closeBtn).SetEventHandle(EnumTouchEventType.OnClick, Close);
    }

    void OnEnable()
    {
        // The back key acts like the close button, so it also runs the cancel action.
        UiMgr.Self.PanelAction.Add(() =>
        {
            Close(gameObject, null);
        });
    }

    void OnDisable()
    {
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    // priceOfGoods = [数量, 价格]
    public void setProperty(secondSureType type, int[] priceOfGoods, Action sure, Action cancel)
    {
        // Any type other than Diamond is worded as coins.
        string goods = type == secondSureType.Diamond ? "钻石？" : "金币？";
        // Example: [100, 6] with Diamond reads 是否花费6元购买100钻石？
        setDownloadByCarrierDataNetwork("是否花费" + priceOfGoods[1] + "元购买" + priceOfGoods[0] + goods, sure, cancel);
    }

    public void setDownloadByCarrierDataNetwork(string message, Action sure, Action cancel)
    {
        tipText.text = message;
        // A new call replaces the actions of an earlier one that was never answered.
        sureAct = sure;
        cancelAct = cancel;
        gameObject.SetActive(true);
    }

    void Sure(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
        if (sureAct != null)
        {
            sureAct();
        }
    }

    void Close(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
        if (cancelAct != null)
        {
            cancelAct();
        }
    }
}
