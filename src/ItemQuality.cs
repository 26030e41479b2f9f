/*
 * Item quality tiers; Weapon treats INSTANT as one-shot and GOOD or EPIC as timed.
 */
using UnityEngine;
using System;

[System.Serializable]
public enum ItemQuality {
	EPIC,
	GOOD,
	INSTANT
}
