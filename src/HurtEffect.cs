/*
 * Serializable pairing of a hurt effect type with its effect objects.
 */
using System;
using UnityEngine;

[Serializable]
public class HurtEffect {
	public hurtEffectType hurtType;
	public GameObject[] effects;
}
