/*
 * Serializable stat buff: affected stat, base amount and per-level amount.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

[Serializable]
public class Buff {
	public enum Type {
		MaxHp,
		Attack,
		Critical,
		Defense
	}
	public Type type;

	public float numBase;
	public float numAddWithLevel;
}
