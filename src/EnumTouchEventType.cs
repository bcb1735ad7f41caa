/// <summary>
/// OnClick is the only member and the only type SetEventHandle acts on.
/// </summary>
public enum EnumTouchEventType { OnClick }
