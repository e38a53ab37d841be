/*
 * Fills the pre-match screen once the game manager exists. Both team panels get the current
 * fixture's home and away names, and the league label gets the match owner. The league sprite is
 * chosen from the league of the player's current team. StartMatch hides the window before
 * signalling entry into the match.
 */
using System.Collections.Generic;
using RenlaBex;
using zentemex.ui.ngui.extensions;
using MovementEffects;
using Soccer;
using Soccer.Localization;
using Soccer.ui.generic;
using Soccer.utils;
using UnityEngine;

public class UIMatchIntro : UIWindow {

	[SerializeField]
	private UIMatchIntroTeam _uiTeam1;
	[SerializeField]
	private UIMatchIntroTeam _uiTeam2;
	[SerializeField]
	private UILabel _labelLeagueName;
	[SerializeField]
	private UISprite _spriteLeague;

	void Start() {
		Timing.RunCoroutine (_Init ());
	}

	private IEnumerator<float> _Init() {
		while (GameManager.Instance == null)
			yield return 0f;

		var currentFixtures = TournamentModel.GetCurrentMatch ();
		Player player = GameManager.Instance.player;

		_uiTeam1.SetTeam (currentFixtures.HomeTeamName);
		_uiTeam2.SetTeam (currentFixtures.AwayTeamName);
		_labelLeagueName.text = TournamentModel.GetCurrentMatch().MatchOwner;

		// The team's league string is parsed into the enum, ignoring case. The enum name then
		// forms the sprite path under league/ in the item atlas.
		LeagueName playerLeague = (LeagueName)StringEnum.Parse (typeof(LeagueName), TournamentData.GetTeamData (player.CurrentTeamName).TeamLeague, true);
		_spriteLeague.SetSprite ("league/" + playerLeague, AtlasManager.Instance.dictionary ["ItemAtlas"]);
	}

	public void StartMatch() {
		Hide ();
		MatchEventsManager.EnterMatch ();
	}

}
