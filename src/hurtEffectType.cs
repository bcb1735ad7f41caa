/// <summary>
/// Declares no named values; a variable of this type defaults to zero.
/// </summary>
public enum hurtEffectType { }
