/// <summary>
/// Build channel; QHO is the 360 channel build.
/// </summary>
public enum BuildType { Normal, QHO }
