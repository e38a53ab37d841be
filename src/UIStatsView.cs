/*
 * Mirrors the player's stats into a data-binding context for the HUD. _Initialize waits for the
 * game manager, then copies money, footbucks, energy, mood and the modified strength, speed and
 * skill into the context. It then waits for team atlas data before filling the team fields. While
 * enabled, attribute, equip and team-change events update only the affected fields. The player
 * reference is fetched from GameManager on first use and cached after that.
 */
using System.Collections.Generic;
using Soccer.binding.contexts;
using Soccer.utils;
using MovementEffects;
using UnityEngine;

public class UIStatsView : MonoBehaviour {

	private PlayerStatsGuiContext _context;

	private Player _player;

	public Player player {
		get { return _player ?? (_player = GameManager.Instance.player); }
	}

	void Awake() {
		_context = zentemex.binding.ContextUtils.GetContext<PlayerStatsGuiContext>(this.gameObject);
	}

	void Start () {
		Timing.RunCoroutine (_Initialize ());
	}

	void OnEnable() {
		GameEventsManager.OnAttributeViewUpdateEvent += _OnAttributeViewUpdate;
		GameEventsManager.OnItemEquipped += _OnItemEquipped;
		GameEventsManager.OnTeamChange += _OnTeamChange;
	}

	void OnDisable() {
		GameEventsManager.OnAttributeViewUpdateEvent -= _OnAttributeViewUpdate;
		GameEventsManager.OnItemEquipped -= _OnItemEquipped;
		GameEventsManager.OnTeamChange -= _OnTeamChange;
	}

	void _OnTeamChange (string val)
	{
		_UpdateTeamUI (GameManager.Instance.player.CurrentTeamName);
	}

	void _OnItemEquipped (Item item)
	{
		// Equipping can change boosts, so all three modified stats are recomputed.
		_context.Strength = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Strength);
		_context.Speed = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Speed);
		_context.Skill = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Skill);
	}

	void _OnAttributeViewUpdate (AttributType type, int value)
	{
		if (type == AttributType.Money) {
			_context.Money = value;
		} else if (type == AttributType.Footbucks) {
			_context.Footbucks = value;
		} else if (type == AttributType.Energy) {
			// The energy text reads player.Energy, while the ratio and the regen flag use the
			// event value. For example, value 3 with a maximum of 5 gives ratio 0.6 and regen
			// true; the float cast avoids integer division.
			_context.EnergyText = player.Energy + "/" + Player.MaxEnergy;
			_context.EnergyRatio = (float)value / Player.MaxEnergy;
			_context.IsEnergyRegen = value < Player.MaxEnergy;
		} else if (type == AttributType.Mood) {
			_context.MoodText = player.Mood + "/" + Player.MaxMood;
			_context.MoodRatio = player.GetMoodRatio();
			_context.MoodFace = player.GetMoodFace ();
		} else if (type == AttributType.Strength) {
			_context.Strength = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Strength);
		} else if (type == AttributType.Speed) {
			_context.Speed = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Speed);
		} else if (type == AttributType.Skill) {
			_context.Skill = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Skill);
		}
	}

	private IEnumerator<float> _Initialize() {
		while (GameManager.Instance == null || !GameManager.Instance.IsInit)
			yield return 0f;

		_context.Money = player.Money;
		_context.Footbucks = player.Footbucks;
		_context.EnergyRatio = player.GetEnergyRatio ();
		_context.EnergyText = player.Energy + "/" + Player.MaxEnergy;
		_context.IsEnergyRegen = player.Energy < Player.MaxEnergy;

		_context.MoodRatio = player.GetMoodRatio ();
		_context.MoodFace = player.GetMoodFace ();
		_context.MoodText = player.Mood + "/" + Player.MaxMood;

		_context.Strength = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Strength);
		_context.Speed = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Speed);
		_context.Skill = player.StatsBoosts.GetModifiedStats (Stats.StatsType.Skill);

		// The team fields need the team atlas, so this waits until its data is loaded.
		while (AtlasManager.Instance.IsTeamAtlasDataLoaded == false) {
			yield return 0f;
		}
		_UpdateTeamUI (player.CurrentTeamName);
	}

	private void _UpdateTeamUI(string teamName) {
		_context.TeamName = teamName;
		Soccer.Tournament.Team teamData = TournamentData.GetTeamData (teamName);
		// The atlas is looked up by team name, while the team ID comes from the tournament data.
		_context.TeamAtlas = AtlasManager.Instance.GetTeamAtlas (teamName);
		_context.TeamId = teamData.TeamId;
	}

	public void OnCoinsClicked() {
	}

	public void OnFootbucksClicked() {
	}

	public void OnEnergyClicked() {
	}

}
