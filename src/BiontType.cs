/// <summary>
/// Declares no members, so only a cast integer can give it a value.
/// </summary>
public enum BiontType { }
