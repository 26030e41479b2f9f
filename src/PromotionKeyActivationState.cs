/*
 * Outcomes of activating a promotion key: success, unknown key, or already used.
 */
using UnityEngine;

[System.Serializable]
public enum PromotionKeyActivationState {
	SUCCESS,
	NOT_FOUND,
	ALREADY_ACTIVATED
}
