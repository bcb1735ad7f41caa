/// <summary>
/// Two kinds: Diamond has the value zero and Gold has the value one.
/// </summary>
public enum secondSureType { Diamond, Gold }
