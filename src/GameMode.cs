/// <summary>
/// Play mode of the running chapter (Data.curGameMode).
/// </summary>
public enum GameMode { Run, Fly, Attack }
