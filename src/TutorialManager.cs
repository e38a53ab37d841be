using System.Collections.Generic;
using System.Linq;
using Soccer;
using UnityEngine;

/// <summary>
/// The tutorial of a new career: its pending steps, kept in the save in the order of TutorialType.
/// The steps played here are the two tutorial matches: INITIAL (tutorial 0) in MatchMode.Tutorial0
/// and WIN_MATCH in MatchMode.Tutorial1; the tutorial passes over the steps of the explaining and
/// ordering screens. A tutorial match's end completes its step. Instance is null where no scene
/// holds one.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager Instance { get; private set; }

	private static readonly Dictionary<TutorialType, MatchMode> _matchSteps = new Dictionary<TutorialType, MatchMode>() {
		{ TutorialType.INITIAL, MatchMode.Tutorial0 },
		{ TutorialType.WIN_MATCH, MatchMode.Tutorial1 },
	};

	public bool isTutorialCompleted
	{
		get { return !IsTutorialExist(); }
	}

	/// <summary>
	/// The pending steps; a new career has them all.
	/// </summary>
	private static List<TutorialType> _Steps
	{
		get { return SaveManager.tutorialSteps ?? _matchSteps.Keys.OrderBy(step => step).ToList(); }
	}

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		MatchEventsManager.OnExitMatch += _OnExitMatch;
	}

	void OnDisable()
	{
		MatchEventsManager.OnExitMatch -= _OnExitMatch;
	}

	public bool IsTutorialExist()
	{
		return _Steps.Count > 0;
	}

	public TutorialEvent PeekTopTutorial()
	{
		return new TutorialEvent(_Steps[0]);
	}

	/// <summary>
	/// The mode of the match about to start: a pending tutorial match is played as an exhibition of
	/// the player's team in its tutorial mode; any other match is Normal.
	/// </summary>
	public MatchMode SetupMatch()
	{
		if (!IsTutorialExist()) {
			return MatchMode.Normal;
		}
		TournamentController.GetExhibitionMatch(GameManager.Instance.player.CurrentTeamName);
		return _matchSteps[PeekTopTutorial().TutorialID];
	}

	private void _OnExitMatch()
	{
		if (GameValues.matchMode == MatchMode.Normal || !IsTutorialExist()) {
			return;
		}
		List<TutorialType> steps = _Steps;
		steps.RemoveAt(0);
		SaveManager.tutorialSteps = steps;
	}
}
