/*
 * Drives the main-menu side of tournament events while the component is enabled. It subscribes to
 * callbacks on the binding context and to EventManager events, then shows the season-phase popup,
 * the promotion popup, the contract-offer panel and the contract-confirmation panel. Each
 * confirmation hides its UI and calls TriggerNextEvent on the serialized event manager, so the
 * next tournament event runs only after the player acknowledges the current one. Listeners are
 * registered on EventManager.Instance, while advancing goes through the serialized field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soccer.binding.contexts;
using kia.binding;
using Soccer.Tournament;
using PathologicalGames;
using I2.Loc;
using kia.ui.notification;
using AdvancedInspector;
using RenlaBex;
using MovementEffects;
using com.kleberswf.lib.core;

public class TournamentEventView : MonoBehaviour {

	[SerializeField] EventManager _tournamentEventManager;

	[Group("Notifications")]
	[SerializeField] NGUINotificationWindow _seasonPhaseNotification;
	[Group("Notifications")]
	[SerializeField] NGUINotificationWindow _teamPromotionNotification;

	[SerializeField]
	[Group("Team Offer")] 
	SpawnPool _contractTeamPool;	
	[Group("Team Offer")] 
	[SerializeField] UIContractOffer _contractOffer;
	[SerializeField]
	[Group("Team Offer")] 
	UIContractConfirmation _contractConfirmation;

	/// <summary>
	/// The context is fetched in Awake, which Unity runs before OnEnable, so it is set before
	/// OnEnable subscribes to it.
	/// </summary>
	TournamentEventMainMenuContext _tournamentEventMainMenuContext;

	private void Awake ()
	{
		_tournamentEventMainMenuContext = ContextUtils.GetContext<TournamentEventMainMenuContext> (gameObject);
	}

	/// <summary>
	/// Every subscription here is removed in OnDisable, so a disabled view stops reacting to events
	/// and context callbacks.
	/// </summary>
	void OnEnable () {

		_tournamentEventMainMenuContext.onTeamSelected += _OnTeamSelected;
		_tournamentEventMainMenuContext.onTeamTransferConfirm += _OnTeamTransferConfirm;
		_tournamentEventMainMenuContext.onSeasonPhaseChangeConfirm += _OnSeasonPhaseChangeConfirm;
		_tournamentEventMainMenuContext.onTeamPromotionConfirm += _OnTeamPromotionConfirm;

		EventManager.Instance.AddListener<GetTeamOfferEvent> (_OnGetTeamOffer); 
		EventManager.Instance.AddListener<SeasonPhaseChangedEvent> (_OnSeasonPhaseChanged);
		EventManager.Instance.AddListener<TeamPromotionEvent> (_OnTeamPromotion);
	}

	void OnDisable () {
		_tournamentEventMainMenuContext.onTeamSelected -= _OnTeamSelected;
		_tournamentEventMainMenuContext.onTeamTransferConfirm -= _OnTeamTransferConfirm;	
		_tournamentEventMainMenuContext.onSeasonPhaseChangeConfirm -= _OnSeasonPhaseChangeConfirm;
		_tournamentEventMainMenuContext.onTeamPromotionConfirm -= _OnTeamPromotionConfirm;

		EventManager.Instance.RemoveListener<GetTeamOfferEvent> (_OnGetTeamOffer);
		EventManager.Instance.RemoveListener<SeasonPhaseChangedEvent> (_OnSeasonPhaseChanged);
		EventManager.Instance.RemoveListener<TeamPromotionEvent> (_OnTeamPromotion);
	}

	void _OnGetTeamOffer(GameEvent evt)
	{
		// The event data must be a List<Team>. The offer is shown from a coroutine because it
		// waits for the player to exist.
		Timing.RunCoroutine (_ReceiveContractOffer ((List<Soccer.Tournament.Team>)evt.GetData()));
	}

	void _OnSeasonPhaseChanged(GameEvent evt)
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("Season Phase Changed");
		}

		// The league name is parsed before the phase check, so it must map to a LeagueName even
		// for phases that show nothing. Only Start and End fill and show the popup.
		SeasonPhaseChangedData seasonPhaseData = (SeasonPhaseChangedData)evt.GetData();
		SeasonPhase phase = seasonPhaseData.phase;  
 
		Soccer.Tournament.Tournament tournament = seasonPhaseData.tournament;
		string tournamentName = tournament.TournamentName;
		LeagueName tournamentNameEnum = (LeagueName)StringEnum.Parse (typeof(LeagueName), tournamentName);
		if (phase == SeasonPhase.Start || phase == SeasonPhase.End) {
			string titleString = phase == SeasonPhase.Start ? "Starting New Season" : "End of Season";
			_seasonPhaseNotification.SetupTitle(titleString);
			_seasonPhaseNotification.SetupMessage("League",tournamentName);
			_seasonPhaseNotification.SetupSprite("League", new NotificationNguiSprite()
				{
					atlas = Singleton<AtlasManager>.Instance.dictionary["ItemAtlas"],
					spriteName = "league/" + tournamentNameEnum 
				});
				
			_seasonPhaseNotification.Show ();
		}
	}

	void _OnSeasonPhaseChangeConfirm()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("Season Phase Changed Confirm");
		}
		// The next tournament event is triggered before the popup hides. Both season confirm paths
		// and both promotion confirm paths follow this same order.
		_tournamentEventManager.TriggerNextEvent ();
		_seasonPhaseNotification.Hide ();
	}

	void _OnTeamPromotionConfirm()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("Team Promote Confirm");
		}
		_tournamentEventManager.TriggerNextEvent();
		_teamPromotionNotification.Hide();
	}

	/// <summary>
	/// These public methods repeat the context handlers' steps, so confirmation can also be driven
	/// by a direct call.
	/// </summary>
	public void ConfirmSeasonChange()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("Season Phase Changed Confirm");
		}
		_tournamentEventManager.TriggerNextEvent ();
		_seasonPhaseNotification.Hide();
	}

	public void ConfirmPromotion()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("Team Promote Confirm");
		}
		
		_tournamentEventManager.TriggerNextEvent();
		_teamPromotionNotification.Hide();
	}

	void _OnTeamPromotion(GameEvent evt)
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("Team Promote");
		}
		TeamPromotionData promotionData = (TeamPromotionData)evt.GetData ();
		// IsPromotion chooses between the "Promoted to" and "Demoted to" titles.
		string titleString = promotionData.IsPromotion ? "Promoted to" : "Demoted to";

		_teamPromotionNotification.SetupTitle (titleString);

		// The league and team shown are read from the player's current team, not from the event
		// data.
		string tournamentName = TournamentController.GetTeamCurrentLeague(Singleton<GameManager>.Instance.player.CurrentTeamName);
		string teamName = Singleton<GameManager>.Instance.player.CurrentTeamName;
		LeagueName tournamentNameEnum = (LeagueName)StringEnum.Parse (typeof(LeagueName), tournamentName);

		_teamPromotionNotification.SetupMessages(new Dictionary<string, string>()
			{
				{ "League", tournamentName },
				{ "Team", teamName }
			});

		Soccer.Tournament.Team team = TournamentData.GetTeamData (teamName);
		// The frame sprite uses the integer value of the parsed LeagueName. For example, a value
		// of 2 gives "UI/frame_team_02".
		int teamFrame = (int)StringEnum.Parse (typeof(LeagueName), tournamentName);

		_teamPromotionNotification.SetupSprite ("League", new NotificationNguiSprite()
			{
				atlas = Singleton<AtlasManager>.Instance.dictionary["ItemAtlas"],
				spriteName = "league/" + tournamentNameEnum 
			});
		
		_teamPromotionNotification.SetupSprites (new Dictionary<string, INotificationSprite> ()
			{
				{ "League", new NotificationNguiSprite()
					{
						atlas = Singleton<AtlasManager>.Instance.dictionary["ItemAtlas"],
						spriteName = "league/" + tournamentNameEnum 
					}
				},
				{ "Team", new NotificationNguiSprite()
					{
						atlas = Singleton<AtlasManager>.Instance.GetTeamAtlas (team.TeamName),
						spriteName = team.TeamId
					}
				},
				{ "Frame", new NotificationNguiSprite()
					{
						atlas = Singleton<AtlasManager>.Instance.dictionary["UIAtlas"],
						spriteName = "UI/frame_team_0" + teamFrame
					}
				}
			});
		_teamPromotionNotification.Show ();
	}

	/// <summary>
	/// The coroutine yields frames until GameManager has a player. It then shows the offer panel
	/// and spawns one entry per offered team from the pool.
	/// </summary>
	IEnumerator<float> _ReceiveContractOffer(List<Soccer.Tournament.Team> teamOffers)
	{
		while(Singleton<GameManager>.Instance.player == null)
		{
			yield return 0f;
		}

		_contractOffer.Show ();
		_contractOffer.SpawnTeams (_contractTeamPool, teamOffers);
	}

	/// <summary>
	/// Choosing a team opens the confirmation panel for that team.
	/// </summary>
	void _OnTeamSelected(Soccer.Tournament.Team team)
	{
		_contractConfirmation.Show ();
		_contractConfirmation.SetTeam (team);
	}

	/// <summary>
	/// Both panels are hidden, and the player's team is set by name before the next tournament
	/// event is triggered.
	/// </summary>
	void _OnTeamTransferConfirm(Soccer.Tournament.Team team)
	{
		_contractConfirmation.Hide ();
		_contractOffer.Hide ();

		Singleton<GameManager>.Instance.player.SetTeam (team.TeamName);

		_tournamentEventManager.TriggerNextEvent ();
	}
}
