/// <summary>
/// Has the single member Main, which is therefore also its default value.
/// </summary>
public enum ChapterMode { Main }
