/*
 * Waits a frame at a time until GameManager exists and reports IsInit, then dresses the player
 * model with the saved hair, facial hair, training kit and boots.
 */
using com.kleberswf.lib.core;
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public sealed class CreationController : MonoBehaviour {
	[SerializeField]
	private Soccer.PlayerModelView p;
	// Use this for initialization
	private void Start () {
		Timing.RunCoroutine(_Init());
	}

	private IEnumerator<float> _Init () {
		while(GameManager.Instance == null) {
			yield return 0f;
		}
		while(!GameManager.Instance.IsInit) {
			yield return 0f;
		}
		Player player = SaveManager.Player;
		// Each direct cast throws if the item stored under that category is of another type.
		p.ResetMainModel((Hair) player.Equipment.GetItem(Item.Category.Hair), (FacialHair) player.Equipment.GetItem(Item.Category.FacialHair)
		                 , (TrainingKit) player.Equipment.GetItem(Item.Category.TrainingKit), (Boots) player.Equipment.GetItem(Item.Category.Boots));
	}
}
