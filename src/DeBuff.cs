/// <summary>
/// Three members; CanMoveAndBeCon is 0, so it is the default value.
/// </summary>
public enum DeBuff { CanMoveAndBeCon, Burn, Slow }
