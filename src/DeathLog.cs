/// <summary>
/// The end of a chapter run (Data.SetDeathLog).
/// </summary>
public class DeathLog
{
    public float score;
    public int distance;
    public int capterLevel;
    public int reviveCnt;
    public string itemConsume;
    public int diamond;
    public int result;
    public string itemHave;
    public int achieveStar;
    public int coinGet;
    public int capterTime;
    public int hard;
    public string heroProperty;
}
