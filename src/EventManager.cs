using System;
using System.Collections.Generic;
using com.kleberswf.lib.core;
using Soccer.Tournament;
using UnityEngine;

/// <summary>
/// A season phase, with the player's league.
/// </summary>
public class SeasonPhaseChangedData
{
	public SeasonPhase phase;
	public Soccer.Tournament.Tournament tournament;
}

/// <summary>
/// The player's team moved up or down, to the league given.
/// </summary>
public class TeamPromotionData
{
	public bool IsPromotion;
	public Soccer.Tournament.Tournament League;
}

public class SeasonPhaseChangedEvent : GameEvent
{
	private readonly SeasonPhaseChangedData _data;
	public SeasonPhaseChangedEvent(SeasonPhaseChangedData data) { _data = data; }
	public string GetEventName() { return "SeasonPhaseChanged"; }
	public object GetData() { return _data; }
}

public class TeamPromotionEvent : GameEvent
{
	private readonly TeamPromotionData _data;
	public TeamPromotionEvent(TeamPromotionData data) { _data = data; }
	public string GetEventName() { return "TeamPromotion"; }
	public object GetData() { return _data; }
}

/// <summary>
/// Carries the list of teams offering the player a contract.
/// </summary>
public class GetTeamOfferEvent : GameEvent
{
	private readonly List<Team> _teams;
	public GetTeamOfferEvent(List<Team> teams) { _teams = teams; }
	public string GetEventName() { return "GetTeamOffer"; }
	public object GetData() { return _teams; }
}

/// <summary>
/// Passes the tournament events to the main menu one at a time: an event waits until the one
/// before it is dismissed (TriggerNextEvent). When the menu opens after the player's last match of
/// the season, the season ends: its phase, the promotions, the new season and the team offers.
/// </summary>
public class EventManager : MonoBehaviour
{
	public static EventManager Instance { get; private set; }

	private readonly Dictionary<Type, List<Action<GameEvent>>> _listeners = new Dictionary<Type, List<Action<GameEvent>>>();
	private readonly Queue<GameEvent> _events = new Queue<GameEvent>();
	private bool _isShowing;
	private bool _isNextDue;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		TournamentController.OnSeasonPhaseChanged += _OnSeasonPhaseChanged;
		TournamentController.OnTeamLeagueChangedEvent += _OnTeamLeagueChanged;
		TournamentController.OnGetTeamOfferEvent += _OnGetTeamOffer;
	}

	void OnDisable()
	{
		TournamentController.OnSeasonPhaseChanged -= _OnSeasonPhaseChanged;
		TournamentController.OnTeamLeagueChangedEvent -= _OnTeamLeagueChanged;
		TournamentController.OnGetTeamOfferEvent -= _OnGetTeamOffer;
	}

	void Start()
	{
		string team = Singleton<GameManager>.Instance.player.CurrentTeamName;
		if (!TournamentController.isTeamStillHaveMatch(team)) {
			TournamentController.CheckSeason();
			TournamentController.CheckTeamPromotion();
			TournamentController.StartNewSeason();
		}
	}

	public void AddListener<T>(Action<GameEvent> listener) where T : GameEvent
	{
		List<Action<GameEvent>> listeners;
		if (!_listeners.TryGetValue(typeof(T), out listeners)) {
			_listeners[typeof(T)] = listeners = new List<Action<GameEvent>>();
		}
		listeners.Add(listener);
	}

	public void RemoveListener<T>(Action<GameEvent> listener) where T : GameEvent
	{
		List<Action<GameEvent>> listeners;
		if (_listeners.TryGetValue(typeof(T), out listeners)) {
			listeners.Remove(listener);
		}
	}

	public void TriggerEvent(GameEvent gameEvent)
	{
		_events.Enqueue(gameEvent);
		if (!_isShowing) {
			TriggerNextEvent();
		}
	}

	/// <summary>
	/// The current event is over: the next one waiting goes to its listeners on the next frame,
	/// once the current one's window has closed.
	/// </summary>
	public void TriggerNextEvent()
	{
		_isShowing = _events.Count > 0;
		_isNextDue = _isShowing;
	}

	void Update()
	{
		if (!_isNextDue) {
			return;
		}
		_isNextDue = false;
		if (!_isShowing) {
			return;
		}
		GameEvent gameEvent = _events.Dequeue();
		List<Action<GameEvent>> listeners;
		if (_listeners.TryGetValue(gameEvent.GetType(), out listeners)) {
			foreach (Action<GameEvent> listener in listeners.ToArray()) {
				listener(gameEvent);
			}
		}
	}

	private void _OnSeasonPhaseChanged(SeasonPhase phase, Soccer.Tournament.Tournament league)
	{
		TriggerEvent(new SeasonPhaseChangedEvent(new SeasonPhaseChangedData { phase = phase, tournament = league }));
	}

	private void _OnTeamLeagueChanged(bool isPromotion, Soccer.Tournament.Tournament league)
	{
		TriggerEvent(new TeamPromotionEvent(new TeamPromotionData { IsPromotion = isPromotion, League = league }));
	}

	private void _OnGetTeamOffer(List<Team> teams)
	{
		TriggerEvent(new GetTeamOfferEvent(teams));
	}
}
