/// <summary>
/// Buyable roles; the value is the role index.
/// </summary>
public enum RoleType { Sansao = 1, Neza = 2, Afei = 3 }
