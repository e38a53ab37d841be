/*
 * Debug buttons used during a match. Depending on the chosen type, each one adds a goal for the
 * home or away side or skips time. They only act in debug builds.
 */
using UnityEngine;
using Soccer;

public sealed class MatchCheat : MonoBehaviour {
	
	/// <summary>
	/// These are static, so every button shares the controllers found by the first Awake.
	/// </summary>
	private static MatchController matchController;
	private static RoundController roundController;
	
	[SerializeField]
	private MatchCheatType matchCheatType;

	void Awake() {
		if (matchController == null) {
			matchController = FindObjectOfType<MatchController>();
			roundController = FindObjectOfType<RoundController>();
		}
	}
	
	public void OnClick() {
		if (!Debug.isDebugBuild) {
			return;
		}
		
		if (matchCheatType == MatchCheatType.HomeScore) {
			matchController.AddScore(BallPosession.Home);
		} else if (matchCheatType == MatchCheatType.AwayScore) {
			matchController.AddScore(BallPosession.Away);
		} else if (matchCheatType == MatchCheatType.SkipTime) {
			roundController.SkipTime();
		}
	}
}
