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
		MatchController m = _matchController;
		int success = m.matchprfrm_str + m.matchprfrm_spd + m.matchprfrm_skl;
		float rating = MatchFormula.GetMatchRating(m.total_chance, success, m.matchone_asst, m.matchone_goal, MatchResultState.None);
		_matchResult.matchResultData = new MatchResultData(m.matchone_goal, success, m.total_chance, m.matchone_asst, m.matchone_pass, rating, m.currentFixtures);
		_matchResult.Show();
	}
}
