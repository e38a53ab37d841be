/*
 * Drives the in-match commentary feed. While enabled it listens for match-time and report events.
 * Each report picks a random commentary line for its ID in the current language and fills in the
 * team and player names. The line is pushed to the top of a fixed stack of report rows, and older
 * entries shift down one slot. _count tracks how many rows hold entries, so the stack grows until
 * full and then drops the oldest. Start separately resets the clock label, frames only the first
 * row and sets the league sprite once the game manager exists.
 */
using System.Collections.Generic;
using AdvancedInspector;
using RenlaBex;
using zentemex.extensions;
using zentemex.ui.ngui.extensions;
using MovementEffects;
using Soccer;
using Soccer.Localization;
using Soccer.ui.generic;
using Soccer.utils;
using UnityEngine;
using Random = UnityEngine.Random;

public class UIMatchProgression : UIWindow {

	[SerializeField]
	private UILabel _labelMatchTime;
	[SerializeField]
	private MatchController _matchController;
	[SerializeField]
	private MatchReportView _matchReportView;
	[SerializeField]
	private RoundController _roundController;
	[SerializeField]
	private UISprite _spriteLeague;

	[SerializeField, Collection(3)]
	private UIMatchReport[] _reports;

	private int _count;

	void Start() {
		Timing.RunCoroutine (_Init ());
	}

	private IEnumerator<float> _Init() {
		_labelMatchTime.text = "0'";
		for (int i = 0; i < _reports.Length; i++) {
			if (_reports [i] == null) {
				_reports = gameObject.GetComponentsInChildrenOnly<UIMatchReport> (false);
			}
			// Only the newest row, index 0, shows its yellow frame.
			NGUITools.SetActive (_reports [i].yellowFrame, i == 0);
		}

		while (GameManager.Instance == null)
			yield return 0f;

		Player player = GameManager.Instance.player;

		LeagueName playerLeague = (LeagueName)StringEnum.Parse (typeof(LeagueName), TournamentData.GetTeamData (player.CurrentTeamName).TeamLeague, true);
		_spriteLeague.SetSprite ("league/" + playerLeague, AtlasManager.Instance.dictionary ["ItemAtlas"]);
	}

	void OnEnable() {
		MatchEventsManager.OnReportMatch += OnMatchReportUpdated;
		MatchEventsManager.OnSetMatchTime += OnMatchTimeUpdated;
	}

	void OnDisable() {
		MatchEventsManager.OnSetMatchTime -= OnMatchTimeUpdated;
		MatchEventsManager.OnReportMatch -= OnMatchReportUpdated;
	}

	private void OnMatchTimeUpdated(string timeText) {
		_labelMatchTime.text = StringGenerator.GenerateMatchReport(new string[] {timeText, string.Empty});
	}

	private void OnMatchReportUpdated(ReportID reportID) {
		string matchReportText = string.Empty;
		// The integer overload of Random.Range excludes the upper bound, so any entry in the list
		// for this ID can be chosen.
		MatchCommentary selected = _matchReportView.matchCommentary [reportID] [Random.Range (0, _matchReportView.matchCommentary [reportID].Count)];

		if (SoccerLocalizationController.instance != null) {
			SoccerLocalizationController.Language selectedLanguage = SoccerLocalizationController.GetCurrentLanguageEnum ();
			if (selectedLanguage == SoccerLocalizationController.Language.English) {
				matchReportText = selected.en;
			} else if (selectedLanguage == SoccerLocalizationController.Language.Indonesian) {
				matchReportText = selected.es;
			}
		}
		else {
			matchReportText = selected.en;
		}

		// The report type comes from parsing the ID's string value as a ReportType name, so the
		// two enums must keep matching names.
		MatchReportView.ReportType reportType = (MatchReportView.ReportType)System.Enum.Parse(typeof(MatchReportView.ReportType), RenlaBex.StringEnum.GetStringValue(reportID));

		BallPosession ballPosession = _roundController.BallPosession;
		var playerPos = SoccerGameUtils.PlayerIsHomeOrAway(_matchController.currentFixtures.HomeTeamName, _matchController.currentFixtures.AwayTeamName);

		// The ball counts as the player's team's when the possession name equals the player's home
		// or away side, or when possession is Player.
		bool isPlayerTeamBall = playerPos == ballPosession.ToString() || ballPosession == BallPosession.Player;
		
		// Placeholders [1], [2] and [3] become the home team, the away team and the player's name.
		matchReportText = matchReportText.Replace("[1]", _matchController.currentFixtures.HomeTeamName);
		matchReportText = matchReportText.Replace("[2]", _matchController.currentFixtures.AwayTeamName);
		matchReportText = matchReportText.Replace("[3]", _matchController.player.PlayerName);

		// Shifting from the bottom up lets each row copy its predecessor before that row is
		// overwritten. For example, with _count 2, row 2 takes row 1, then row 1 takes row 0.
		for (int i=_count; i > 0; i--) {
			UIMatchReport back = _reports [i-1];
			_reports[i].SetReport(back.labelTime.text, back.labelDetails.text, back.reportType, back.isPlayerTeamBall, false);
			_reports[i].alpha = 1f;
		}

		// The newest report always lands in row 0, stamped with the current clock label and passed
		// true, unlike the shifted rows.
		_reports[0].SetReport(_labelMatchTime.text, matchReportText, reportType, isPlayerTeamBall, true);
		_reports[0].alpha = 1f;
		// _count stops at Length - 1, the highest index the shift loop writes to.
		if(_count < _reports.Length-1)
			_count++;
	}
}
