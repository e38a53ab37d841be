using Soccer;
using UnityEngine;

/// <summary>
/// The match screen's end: when the match is over, the result window shows the player's numbers
/// from the match.
/// </summary>
public class UIMatchController : MonoBehaviour
{
	[SerializeField]
	private MatchController _matchController;
	[SerializeField]
	private UIMatchResult _matchResult;

	void OnEnable()
	{
		MatchEventsManager.OnExitMatch += _OnExitMatch;
	}

	void OnDisable()
	{
		MatchEventsManager.OnExitMatch -= _OnExitMatch;
	}

	private void _OnExitMatch()
	{
		MatchController match = _matchController;
		int success = match.matchprfrm_str + match.matchprfrm_spd + match.matchprfrm_skl;
		float rating = MatchFormula.GetMatchRating(match.total_chance, success, match.matchone_asst, match.matchone_goal, MatchResultState.None);
		_matchResult.matchResultData = new MatchResultData(match.matchone_goal, success, match.total_chance, match.matchone_asst, match.matchone_pass, rating, match.currentFixtures);
		_matchResult.Show();
	}
}
