/// <summary>
/// Kinds of reward icons shown by AchievePanel.
/// </summary>
public enum achieveType { Coin, Diamond, Player, Weapon, Pet, PetFood, Resurgence, Strength, VIP, Chip, JueXing, Skin, Wing, Chapter }
