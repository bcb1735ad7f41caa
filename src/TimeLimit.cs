/*
 * ShowRMB picks the charge id for the current role and shows its name and price in yuan from
 * ReadData. Buy charges that id through Payment and, only on success, grants the weapon, saves,
 * logs the charge and hides the panel. The back key and the close button just hide it.
 */
using UnityEngine;
using UnityEngine.UI;

// 限时礼包（死亡后弹出）：当前角色的第4把武器，计费点18+角色
public class TimeLimit : MonoBehaviour
{
    public Text offerText;
    public GameObject close;
    public GameObject buy;
    private int sdkId;

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, Buy);
    }

    void OnEnable()
    {
        UiMgr.Self.PanelAction.Add(() =>
        {
            Back(gameObject, null);
        });
    }

    void OnDisable()
    {
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    public void ShowRMB()
    {
        // Role 1, for example, gives charge id 19.
        sdkId = 18 + Data.self.curPlayerI;
        offerText.text = ReadData.self.DicData[sdkId].name + " " + ReadData.self.DicData[sdkId].Price + "元";
        gameObject.SetActive(true);
    }

    void Buy(GameObject _listener, object _args, params object[] _params)
    {
        // The id is copied, so the success callback uses the id that was shown at the click even
        // if ShowRMB runs again before the result arrives.
        int id = sdkId;
        Payment.self.SetBuy(id, () =>
        {
            // 同MissionOrderCensor的计费点18-20
            Data.self._savePlayers[id - 18].saveWeapons[3].isHave = true;
            Data.self._savePlayers[id - 18].saveWeapons[3].isTempUse = false;
            Data.self.SetSaveData();
            ChargeLog log = new ChargeLog(id, 0);
            Logment.self.setCharge(log);
            gameObject.SetActive(false);
        });
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
    }
}
