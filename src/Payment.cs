using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's side of the billing SDK: starts charges, waits for their results and counts paid
/// money in the save.
/// </summary>
public class Payment : MonoBehaviour
{
    public static Payment self;

    void Awake()
    {
        self = this;
        PaymentSDK.getInstance.initPaymentSDK();
    }

    /// <summary>
    /// onSuccess runs only once the store reports the charge paid; any other result runs onFail.
    /// </summary>
    public void SetBuy(int sdkId, Action onSuccess, Action onFail = null)
    {
        PaymentSDK.getInstance.doCharge(sdkId);
        StartCoroutine(WaitResult(sdkId, onSuccess, onFail));
    }

    /// <summary>
    /// channel: how a failed charge is shown by the SDK.
    /// </summary>
    public void SetBigBuy(int sdkId, string channel, Action onSuccess)
    {
        PaymentSDK.getInstance.doCharge(sdkId, channel);
        StartCoroutine(WaitResult(sdkId, onSuccess, null));
    }

    IEnumerator WaitResult(int sdkId, Action onSuccess, Action onFail)
    {
        int result;
        do
        {
            yield return null;
            result = PaymentSDK.getInstance.getResult(sdkId);
        } while (result == PaymentResultCode.PAYMENT_NORESULT);

        if (result == PaymentResultCode.PAYMENT_SUCCESS)
        {
            int price = (int)ReadData.self.DicData[sdkId].Price;
            int today = DateTime.Now.DayOfYear;
            // The day total restarts on the first payment of a new day.
            if (Data.self.saveLastPayDayOfYear != today)
            {
                Data.self.saveLastPayDayOfYear = today;
                Data.self.saveDayPayRmbNum = 0;
            }
            Data.self.savePayNum++;
            Data.self.saveAllPayRmbNum += price;
            Data.self.saveDayPayRmbNum += price;
            Data.self.SetSaveData();
            onSuccess();
        }
        else if (onFail != null)
        {
            onFail();
        }
    }

    public void SetMobileNet()
    {
        PaymentSDK.getInstance.setMobileNet();
    }

    public void InitOperator()
    {
        PaymentSDK.getInstance.initOperator();
    }

    public bool GetIsHavaInternet()
    {
        return PaymentSDK.getInstance.isHavaInternet();
    }

    public string GetPayType()
    {
        return PaymentSDK.getInstance.GetPayType();
    }

    public bool GetIsCT()
    {
        return PaymentSDK.getInstance.isCT();
    }

    public bool GetIsCU()
    {
        return PaymentSDK.getInstance.IsCUCard;
    }

    public void ExitGame()
    {
        PaymentSDK.getInstance.exitGame();
    }
}
