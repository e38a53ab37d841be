/*
 * A mission-provider contract, followed by game-wide enums declared outside any namespace: sponsor
 * slots, transaction direction, pop-up events, tournament participant status, league names and
 * season phases.
 */
using System;
using RenlaBex;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Soccer;
using SRF;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SSBall
{
    public interface IMissionProvider
    {
        /// <summary>
        /// Initialization reports success through an optional callback, which defaults to null.
        /// </summary>
        void Initialize(Action<bool> isSuccess = null);

        MissionData GenerateMissionModel(MissionData mission);
    }
}

public enum SponsorID
{
    LoadingSponsor,
    LeagueSponsor,
    MainMenuTVSponsor,
    TrainingSponsor1,
    TrainingSponsor2,
    TrainingSponsor3,
    LeisureBeachSponsor,
    LeisureGameSponsor,
    LeisureDinnerSponsor,
    BannerSponsor,
}

public enum TransactionType
{
    GET,        // DAPET
    SPEND       // KELUAR
}

public enum PopUpEventType
{
    WIN_LEAGUE,
    WIN_CUP,
    TRANSFER_TEAM,
    PROMOTION_TEAM,
    RELEGATION_TEAM
}

/// <summary>
/// Idle is -1, so the other three statuses keep the values 0 to 2.
/// </summary>
public enum TournamentParticipantStatus
{
    Idle = -1,
    Winning = 0,
    Failed = 1,
    KickedOut = 2,
}

/// <summary>
/// Leagues are numbered from 1, so default(LeagueName), which is 0, is not a named member. Each
/// league carries its display text through StringValue.
/// </summary>
public enum LeagueName
{
    [StringValue("Division C")] Division_C = 1,
    [StringValue("Division B")] Division_B = 2,
    [StringValue("Division A")] Division_A = 3,
    [StringValue("National Division")] National_Division = 4,
    [StringValue("Premier Division")] Premier_Division = 5,
    [StringValue("Pro Association Cup")] Pro_Association_Cup = 6,
    [StringValue("Division Cup")] Division_Cup = 7,
    [StringValue("Major Division Cup")] Major_Division_Cup = 8,
    [StringValue("League Cup")] League_Cup = 9,
    [StringValue("Football Association Cup")] Football_Association_Cup = 10,
}

public enum SeasonPhase
{
    Start,
    Middle,
    League,
    End
}
