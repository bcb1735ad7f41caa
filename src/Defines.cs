/// <summary>
/// Declares an empty class with no members, fields or behavior.
/// </summary>
public class Defines
{
}
