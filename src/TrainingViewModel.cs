using Soccer;
using Soccer.ui.generic;
using SSBall;
using UnityEngine;

/// <summary>
/// The training screen. A strength, speed or skill training costs energy; its mini-game follows
/// the intro, and the completion window shows the stat gained (none when the mini-game fails) and
/// the mood change, which the player then gets.
/// </summary>
public class TrainingViewModel : UIWindow
{
	[SerializeField]
	private UITrainingIntro _trainingIntro;
	[SerializeField]
	private UITrainingCompleteWindow _trainingCompleteWindow;

	private Activity _activity;
	private AttributType _attribute;
	private PlayerMatchState _miniGame;

	private static Player player
	{
		get { return GameManager.Instance.player; }
	}

	/// <summary>
	/// The training of the attribute, with the mini-game that tests it.
	/// </summary>
	private static Activity _GetTraining(AttributType attribute, out PlayerMatchState miniGame, out MissionData.ObjectiveType objective)
	{
		switch (attribute) {
			case AttributType.Speed:
				miniGame = PlayerMatchState.Pass;
				objective = MissionData.ObjectiveType.actv_spd;
				return ActivityDataManager.Instance.GetActivity("TRN_SPD");
			case AttributType.Skill:
				miniGame = PlayerMatchState.Shoot;
				objective = MissionData.ObjectiveType.actv_skl;
				return ActivityDataManager.Instance.GetActivity("TRN_SKL");
			default:
				miniGame = PlayerMatchState.Dribble;
				objective = MissionData.ObjectiveType.actv_str;
				return ActivityDataManager.Instance.GetActivity("TRN_STR");
		}
	}

	/// <summary>
	/// The energy a training costs, less the trainer's discount.
	/// </summary>
	public int GetEnergyCost(AttributType attribute)
	{
		PlayerMatchState miniGame;
		MissionData.ObjectiveType objective;
		return player.StatsBoosts.GetScaledStatsOf(Stats.StatsType.Training_Energy_Discount, _GetTraining(attribute, out miniGame, out objective).energyCost);
	}

	/// <summary>
	/// The buttons of the trainings: with enough energy the training starts with its intro.
	/// </summary>
	public void StartTraining(AttributType attribute)
	{
		int cost = GetEnergyCost(attribute);
		if (player.Energy < cost) {
			Debug.Log("Not enough energy for " + attribute + " training");
			return;
		}
		MissionData.ObjectiveType objective;
		_activity = _GetTraining(attribute, out _miniGame, out objective);
		_attribute = attribute;
		player.UpdateEnergy(-cost);
		Show();
		GameEventsManager.TrainingStart();
		MatchEventsManager.OnCutsceneIntroEnd += _StartMiniGame;
		_trainingIntro.ShowIntro(_miniGame);
	}

	private void _StartMiniGame()
	{
		MatchEventsManager.OnCutsceneIntroEnd -= _StartMiniGame;
		MatchEventsManager.OnMatchMiniGameFinish += _OnMiniGameFinish;
		object data;
		if (_miniGame == PlayerMatchState.Pass) {
			data = MinigameData.GetStateSequenceTapData(10f, 0);
		} else if (_miniGame == PlayerMatchState.Shoot) {
			data = MinigameData.GetStateShrinkingTapData(new ShrinkingDifficultySetting(1.2f, 0.6f), 1);
		} else {
			data = MinigameData.GetStateRapidTapData(0.8f, 0.05f);
		}
		MatchEventsManager.MatchMiniGameStart(_miniGame, data);
	}

	private void _OnMiniGameFinish(bool isSuccess)
	{
		MatchEventsManager.OnMatchMiniGameFinish -= _OnMiniGameFinish;
		int gain = 0;
		if (isSuccess) {
			int roll = _attribute == AttributType.Strength ? _activity.strength : _attribute == AttributType.Speed ? _activity.speed : _activity.skill;
			gain = player.StatsBoosts.GetScaledStatsOf(Stats.StatsType.Training_Stats_Bonus, roll);
		}
		int mood = _activity.mood;
		if (mood < 0) {
			mood = player.StatsBoosts.GetScaledStatsOf(Stats.StatsType.Training_Mood_Discount, mood);
		}

		_trainingCompleteWindow.Show();
		_trainingCompleteWindow.CompleteTraining(_attribute, gain, mood, isSuccess);
		player.UpdateStat(_attribute, gain);
		// The boosted stats start again from the new base, and the views show it.
		player.StatsBoosts.InitStatsModifiers();
		GameEventsManager.UpdatePlayerAttributeView(_attribute, gain);
		player.UpdateMood(mood);

		PlayerMatchState miniGame;
		MissionData.ObjectiveType objective;
		_GetTraining(_attribute, out miniGame, out objective);
		MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.actv_trn);
		MissionManager.Instance.TriggerMission(objective);
		GameManager.Instance.UseBoosters(Item.BoosterType.Training);
		SaveManager.Save();
	}

	/// <summary>
	/// The tap on the completion window: back to the menu.
	/// </summary>
	public void CloseTraining()
	{
		_trainingCompleteWindow.Hide();
		Hide();
	}
}
