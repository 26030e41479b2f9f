	/*
	 * Kinds of power-up items the player can hold or activate.
	 */
	using UnityEngine;
	using System;

	[System.Serializable]
	public enum Item {

		BOOSTER,
		WEAPON_X2,
		WEAPON_SPREAD_INTERVAL,
		WEAPON_SPREAD_COLLISION,
		REVIVE,
		FORCE,
		INVULNERABLE,
		XP_BOOST,
		CASH_BOOST
	}
