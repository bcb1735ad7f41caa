/*
 * Serializable debuff data grouped per creature type. Each DebuffEffect names a DeBuff, and
 * VisibilityWithEnum ties every further field to a DeBuff value: the effect and duration to
 * CanMoveAndBeCon, the interval and min/max amounts to Burn, and reducingNum to Slow.
 */
using System;
using UnityEngine;

[Serializable]
public class BiontDebuffNum {
	public BiontType biontType;
	public DebuffEffect[] DebuffEffects;
}
[Serializable]
public class DebuffEffect {
	public DeBuff Debuff;
	[KV.VisibilityWithEnum("Debuff", false, (int)DeBuff.CanMoveAndBeCon)]
	public GameObject effect;
	[KV.VisibilityWithEnum("Debuff", false, (int)DeBuff.CanMoveAndBeCon)]
	public float debuffTm;
	[KV.VisibilityWithEnum("Debuff", true, (int)DeBuff.Burn)]
	public float intervalTm;
	[KV.VisibilityWithEnum("Debuff", true, (int)DeBuff.Slow)]
	public float reducingNum;
	[KV.VisibilityWithEnum("Debuff", true, (int)DeBuff.Burn)]
	public int reducingNumMin;
	[KV.VisibilityWithEnum("Debuff", true, (int)DeBuff.Burn)]
	public int reducingNumMax;
}
