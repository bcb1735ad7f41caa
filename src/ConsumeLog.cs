/// <summary>
/// Coins, diamonds or items spent.
/// </summary>
public class ConsumeLog
{
    public int itemID;
    public int cardType;
    public int cardNum;
    public int consumeType;
    public int afterItemID;
    public int level;
    public int capterLevel;
    public int capterMaxLevel;
    public int ConsumeCardNum;
    public int consumeDiamond;
    public string consumeItem;
    public int uiPos;

    /// <summary>
    /// Leaves every field at 0 or null, to be filled field by field.
    /// </summary>
    public ConsumeLog()
    {
    }

    /// <summary>
    /// Fills the first six fields only; the chapter levels, ConsumeCardNum, consumeDiamond,
    /// consumeItem and uiPos stay at 0 or null until set separately.
    /// </summary>
    public ConsumeLog(int itemID, int cardType, int cardNum, int consumeType, int afterItemID, int level)
    {
        this.itemID = itemID;
        this.cardType = cardType;
        this.cardNum = cardNum;
        this.consumeType = consumeType;
        this.afterItemID = afterItemID;
        this.level = level;
    }
}
