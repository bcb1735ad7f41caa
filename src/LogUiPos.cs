/// <summary>
/// Screen ids of UiMgr.UiPos; the values are compared with the server gift configs.
/// </summary>
public enum LogUiPos { start = 0, pet = 1, shopPanel = 2, dead = 3 }
