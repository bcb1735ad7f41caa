using System;

/// <summary>
/// Upgrade costs of one pet: coins grow linearly with the level, pet food and diamonds by the
/// factor costCliff a level.
/// </summary>
[Serializable]
public class upPetNeedCost
{
    public int coinBase;
    public int coinAddWithLevel;
    public float petFoodBase;
    public float diamondBase;
    public float costCliff;
    public int maxLevel;
}
