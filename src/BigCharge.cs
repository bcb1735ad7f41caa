/*
 * Turns a click on bigCharge into a confirmed diamond purchase. The confirm panel shows the price
 * and diamond count. On confirmation, Payment.self.SetBigBuy is called with sdkId. Its callback
 * adds diamondNum to the saved diamonds, saves, and logs a ChargeLog.
 */
using UnityEngine;

public class BigCharge : MonoBehaviour
{
    public GameObject bigCharge;

    public int sdkId;

    public int price;

    public int diamondNum;

    private void Awake()
    {
        EventTriggerListener.Get(bigCharge).SetEventHandle(EnumTouchEventType.OnClick, OpenBigCharge);
    }

    void OpenBigCharge(GameObject _listener, object _args, params object[] _params)
    {
        UiMgr.Self.secondSurePanel.gameObject.SetActive(true);

        UiMgr.Self.secondSurePanel.setDownloadByCarrierDataNetwork("是否花费" + price +"元购买" + diamondNum +"钻石？",
            () => {
                // Diamonds are granted only inside the callback handed to SetBigBuy, not when the
                // confirm button is pressed.
                Payment.self.SetBigBuy(sdkId, "CHANNEL", ()=> 
                {
                    Data.self.saveDiamond += diamondNum;
                    Data.self.SetSaveData();
                 
                    var tLog = new ChargeLog(sdkId, 0);
                    Logment.self.setCharge(tLog);
                 });
            }, null);
    }

}
