using SSBall;
using Soccer.ui.generic;
using UnityEngine;

/// <summary>
/// Lists the missions, the main one first and then the three sub missions, each with its text and
/// progress; a finished one can be claimed and a sub mission skipped.
/// </summary>
public class UIObjectiveWindow : UIWindow
{
	[SerializeField]
	private UILabel[] _missionLabels = new UILabel[0];
	[SerializeField]
	private UILabel[] _progressLabels = new UILabel[0];

	private MissionModel[] _missions = new MissionModel[0];

	public override void Show()
	{
		base.Show();
		MissionManager.OnMissionChangedEvent -= _OnMissionChanged;
		MissionManager.OnMissionChangedEvent += _OnMissionChanged;
		MissionManager.Instance.Load();
	}

	void OnDisable()
	{
		MissionManager.OnMissionChangedEvent -= _OnMissionChanged;
	}

	/// <summary>
	/// Shows the missions in the order MissionManager populates them: main, then sub 0 to 2.
	/// </summary>
	public void Populate(MissionModel[] model)
	{
		_missions = model;
		for (int i = 0; i < model.Length && i < _missionLabels.Length; i++) {
			_missionLabels[i].text = model[i].Data.mission;
			_progressLabels[i].text = (int)model[i].Progress.CurrentProgress + "/" + model[i].Data.triggerValue;
		}
	}

	private void _OnMissionChanged(MissionSlot slot, MissionModel model)
	{
		_missions[_Row(slot)] = model;
		Populate(_missions);
	}

	private static int _Row(MissionSlot slot)
	{
		return slot == MissionSlot.MainMission ? 0 : (int)slot + 1;
	}

	/// <summary>
	/// The claim button of a row (0 is the main mission): a finished mission pays its reward.
	/// </summary>
	public void Claim(int row)
	{
		MissionModel mission = _missions[row];
		if (mission.IsClear() && mission.Data.Objective != MissionData.ObjectiveType.WAITING) {
			MissionManager.Instance.sendRewardClaimedEvent(row == 0 ? MissionSlot.MainMission : (MissionSlot)(row - 1), mission);
		}
	}

	/// <summary>
	/// The skip button of a sub mission row (1 to 3).
	/// </summary>
	public void Skip(int row)
	{
		MissionManager.Instance.sendMissionSkipEvent((MissionSlot)(row - 1));
	}
}
