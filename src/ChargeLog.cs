/// <summary>
/// A paid charge point.
/// </summary>
public class ChargeLog
{
    public int sdkId;
    public int chargeType;
    public int chargeCnt;
    public int capterLevel;
    public string consumeItem;
    public int uiPos;

    /// <summary>
    /// Leaves every field at 0 or null, to be filled field by field.
    /// </summary>
    public ChargeLog()
    {
    }

    /// <summary>
    /// Sets only the charge point id and type; the other fields keep their defaults.
    /// </summary>
    public ChargeLog(int sdkId, int chargeType)
    {
        this.sdkId = sdkId;
        this.chargeType = chargeType;
    }
}
