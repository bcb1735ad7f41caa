/// <summary>
/// A move from one page to another.
/// </summary>
public class PageLog
{
    public int type;
    public string OriPage;
    public string GoalPage;
    public string remark;
}
