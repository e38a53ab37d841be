/*
 * Keeps a static registry of teams and tournaments in TournamentModel and drives a season through
 * it: loading and seeding data, building fixtures, simulating and recording matches, moving teams
 * between leagues, and starting the next season. Init must run first, because every other method
 * indexes TournamentModel.FootballTeams and FootballTournament by name, and an unknown name throws
 * KeyNotFoundException. Matches are handled as week groups: each tournament's fixture dictionary
 * is flattened into lists of FixtureMatch, sorted by round, and filtered to the earliest unplayed
 * round, which gives the current world week. Changes that concern the player's team (GameManager's
 * player.CurrentTeamName) are announced through the static events, and persistence happens only
 * where TournamentModel.SaveData is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.kleberswf.lib.core;
using Google2u;
using Soccer.Tournament;
using UnityEngine;

public static class TournamentController
{
    /// <summary>
    /// Raised with a phase and the player's current league tournament, looked up through
    /// GetTeamLeague.
    /// </summary>
    public delegate void CurrentSeasonPhase(SeasonPhase currentSeasonPhase, Tournament currentLeague);
    public delegate void OnGetTeamOffer(List<Team> teamOffer);
    /// <summary>
    /// isPromotion is true for a move up; LeagueTarget is the tournament the team moves into.
    /// </summary>
    public delegate void OnTeamLeagueChanged(bool isPromotion, Tournament LeagueTarget);
    /// <summary>
    /// Carries the player's standing in a tournament, as returned by
    /// Tournament.CheckParticipantsStatus.
    /// </summary>
    public delegate void TeamProgress(TournamentParticipantStatus status, Tournament tournament);

    public static event CurrentSeasonPhase OnSeasonPhaseChanged;
    public static event CurrentSeasonPhase OnStartNewSeasonEvent;
    public static event OnTeamLeagueChanged OnTeamLeagueChangedEvent;
    public static event OnGetTeamOffer OnGetTeamOfferEvent;
    public static event TeamProgress OnTeamProgressionEvent;
    /// <summary>
    /// Set by Init after the first full setup, so later Init calls only save.
    /// </summary>
    public static bool isInitialized = false;

    /// <summary>
    /// Fires only if someone subscribed; the player's team must exist in FootballTeams, or
    /// GetTeamLeague throws before the event is raised.
    /// </summary>
    public static void SetCurrentSeasonPhase(SeasonPhase phase)
    {
        if (OnSeasonPhaseChanged != null)
            OnSeasonPhaseChanged(phase, GetTeamLeague(Singleton<GameManager>.Instance.player.CurrentTeamName));
    }

    public static void StartNewSeason(SeasonPhase phase)
    {
        if (OnStartNewSeasonEvent != null)
            OnStartNewSeasonEvent(phase, GetTeamLeague(Singleton<GameManager>.Instance.player.CurrentTeamName));
    }

    static void UpdatePlayerTeamLeague(bool isPromotion, Tournament leagueTarget)
    {
        if (OnTeamLeagueChangedEvent != null)
            OnTeamLeagueChangedEvent(isPromotion, leagueTarget);
    }

    public static void SendTeamOffer(List<Team> teamOffer)
    {
        if (OnGetTeamOfferEvent != null)
            OnGetTeamOfferEvent(teamOffer);
    }

    /// <summary>
    /// Progress of any team other than the player's is dropped here, so listeners only ever hear
    /// about the player's team.
    /// </summary>
    static void SendTeamProgression(TournamentParticipantStatus teamStatus, string teamName, Tournament tournament)
    {
        if (teamName == Singleton<GameManager>.Instance.player.CurrentTeamName)
        {
            if (OnTeamProgressionEvent != null)
                OnTeamProgressionEvent(teamStatus, tournament);
        }
    }

    /// <summary>
    /// The setup order matters: teams first, because initLeague finds its entrants by reading
    /// FootballTeams; leagues before cups, because cup entrants are taken from tournament tables;
    /// fixtures last, once every tournament has participants. SaveData runs on every call,
    /// including the calls that skip setup.
    /// </summary>
    public static void Init()
    {
        if (!isInitialized)
        {
            TournamentModel.LoadData();
            initTeam();
            initLeague();
            initCup();

            GenerateTournamentFixtures();
            isInitialized = true;
        }

        TournamentModel.SaveData();
    }

    static void initTeam()
    {
        // Each sheet row goes through CreateTeam, so a row whose name is already loaded refreshes
        // the stored team rather than adding a second one.
        List<TeamsRow> teams = TournamentData.GetAllTeam();
        for (int i = 0; i < teams.Count; i++)
        {
            CreateTeam(teams[i]);
        }
    }

    /// <summary>
    /// Reads FootballTeams through GetLeagueParticipants, so initTeam must run first. Each entrant
    /// is a new Team built from its sheet row, found by name.
    /// </summary>
    static void initLeague()
    {
        List<LeaguesRow> leagues = TournamentData.GetAllLeague();
        List<TeamsRow> teams = TournamentData.GetAllTeam();

        for (int i = 0; i < leagues.Count; i++)
        {
            // A saved tournament is kept, and only missing ones are created from the sheet row;
            // participants are still added below in both cases.
            if (!TournamentModel.FootballTournament.ContainsKey(leagues[i].Name))
                TournamentModel.FootballTournament.Add(leagues[i].Name, new League(leagues[i]));

            var participants = GetLeagueParticipants(leagues[i]);

            for (int j = 0; j < participants.Count; j++)
            {
                // Entrants are rebuilt from the TeamsRow with the matching name, not from the Team
                // objects in FootballTeams. If Find returns no row, null is passed to the Team
                // constructor.
                AddParticipants(leagues[i].Name, new Team(teams.Find(x => x.Name == participants[j].TeamName)));
            }
        }
    }

    static void initCup()
    {
        List<CupsRow> cups = TournamentData.GetAllCup();
        List<TeamsRow> teams = TournamentData.GetAllTeam();

        for (int i = 0; i < cups.Count; i++)
        {
            if (!TournamentModel.FootballTournament.ContainsKey(cups[i].Name))
                TournamentModel.FootballTournament.Add(cups[i].Name, new Cup(cups[i]));

            // The cup's entrants come from existing tournament tables (see GetCupParticipants), so
            // the leagues must already be filled.
            var participants = GetCupParticipants(cups[i]);

            for (int j = 0; j < participants.Count; j++)
            {
                AddParticipants(cups[i].Name, new Team(teams.Find(x => x.Name == participants[j].TeamName)));
            }
        }
    }

    /// <summary>
    /// Duplicate names update the existing team through UpdateTeamData, so its object identity
    /// stays the same for anything that holds a reference to it.
    /// </summary>
    static void CreateTeam(TeamsRow team)
    {
        if (!TournamentModel.FootballTeams.ContainsKey(team.Name))
            TournamentModel.FootballTeams.Add(team.Name, new Team(team));
        else
            TournamentModel.FootballTeams[team.Name].UpdateTeamData(new Team(team));
    }

    public static bool IsTeamStillParticipate(string tournamentName, string teamName)
    {
        return GetTournamentByName(tournamentName).CheckParticipants(teamName);
    }

    /// <summary>
    /// A tournament name that is not registered is silently ignored.
    /// </summary>
    static void AddParticipants(string tournamentName, Team team)
    {
        if (TournamentModel.FootballTournament.ContainsKey(tournamentName))
            TournamentModel.FootballTournament[tournamentName].AddParticipants(team);
    }

    static void AddParticipants(string tournamentName, TeamsRow team)
    {
        AddParticipants(tournamentName, new Team(team));
    }

    /// <summary>
    /// Only tournaments that are not running get a new fixture, so calling this mid-season leaves
    /// running schedules alone.
    /// </summary>
    public static void GenerateTournamentFixtures()
    {
        List<string> tourns = TournamentModel.FootballTournament.Keys.ToList();

        for (int i = 0; i < TournamentModel.FootballTournament.Count; i++)
        {
            // The value's TournamentName is used as the key again; this works because tournaments
            // are added under their sheet Name.
            string tournName = TournamentModel.FootballTournament[tourns[i]].TournamentName;
            if (!TournamentModel.FootballTournament[tournName].IsRunning)
                TournamentModel.FootballTournament[tournName].GenerateFixture();
        }
    }

    public static string GetTeamCurrentLeague(string teamName)
    {
        return TournamentModel.FootballTeams[teamName].TeamLeague;
    }

    /// <summary>
    /// The team's TeamLeague string must be a key of FootballTournament.
    /// </summary>
    public static Tournament GetTeamLeague(string teamName)
    {
        return TournamentModel.FootballTournament[TournamentModel.FootballTeams[teamName].TeamLeague];
    }


    public static string GetTeamID(string teamName)
    {
        return TournamentModel.FootballTeams[teamName].TeamId;
    }

    /// <summary>
    /// Returns a zero-based position in the sorted table, so the leader is 0; FindIndex gives -1 if
    /// the team is not in that table.
    /// </summary>
    public static int GetTeamRankInLeague(string teamName)
    {
        List<Team> ranks = TournamentModel.FootballTournament[TournamentModel.FootballTeams[teamName].TeamLeague].GetSortedTournamentTable();

        return ranks.FindIndex(team => team.TeamName == teamName);
    }

    public static TeamFixturesData GetTeamData(string teamName)
    {
        string teamId = GetTeamID(teamName);
        List<FixtureMatch> matches = GetTeamAllMatch(teamName);

        return new TeamFixturesData(teamName, teamId, matches);
    }

    /// <summary>
    /// Unlike the other lookups, this scans the values by TeamName and returns null instead of
    /// throwing when no team matches.
    /// </summary>
    public static Team GetTeamStats(string teamName)
    {
        Team team = TournamentModel.FootballTeams.Values.ToList().Find(x => x.TeamName == teamName);

        return team;
    }

    /// <summary>
    /// The parameter is used as a tournament-name key; the result is the tournament's TournamentID
    /// field.
    /// </summary>
    public static string GetTournamentID(string tournamentID)
    {
        return TournamentModel.FootballTournament[tournamentID].TournamentID;
    }

    public static LeagueTableData GetTournamentData(string tournamentName)
    {
        string leagueID = GetTournamentID(tournamentName);
        List<Team> tournamentTable = GetTournamentTable(tournamentName);

        return new LeagueTableData(tournamentName, leagueID, tournamentTable);
    }

    public static LeagueTableData GetTournamentDataByTeam(string teamName)
    {
        return GetTournamentData(TournamentModel.FootballTeams[teamName].TeamLeague);
    }

    /// <summary>
    /// Entry i of cup.Participants is the count passed to GetTeamsFromTable(0, count) on the i-th
    /// tournament in the dictionary's key order. For example, counts [4, 2] take from the first two
    /// registered tournaments. There must be at least as many tournaments as entries, or
    /// tournNames[i] throws.
    /// </summary>
    public static List<Team> GetCupParticipants(CupsRow cup)
    {
        List<Team> participants = new List<Team>();
        List<string> tournNames = TournamentModel.FootballTournament.Keys.ToList();

        for (int i = 0; i < cup.Participants.Count; i++)
        {
            List<Team> selectedTeam = TournamentModel.FootballTournament[tournNames[i]].GetTeamsFromTable(0, cup.Participants[i]);
            participants.AddRange(selectedTeam);
        }

        return participants;
    }

    public static List<Team> GetLeagueParticipants(LeaguesRow league)
    {
    // Membership is decided by each team's TeamLeague string, not by the tournament's own
    // participant list.
    List<Team> teams = TournamentModel.FootballTeams.Values.ToList().FindAll(x => x.TeamLeague == league.Name);

      return teams;
    }

    public static void UpdateTournamentPromotion()
    {
        List<Tournament> leagues = new List<Tournament>();
        List<Team> teamsTransferPromotion = new List<Team>();
        List<Team> teamsTransferDemotion = new List<Team>();
        // Any tournament whose name contains "cup" in any case is treated as a cup and left out;
        // every other tournament counts as a league.
        leagues.AddRange(TournamentModel.FootballTournament.Values.ToList().FindAll(x => !x.TournamentName.ToLower().Contains("cup")));

        for (int i = 0; i < leagues.Count; i++)
        {
            // All teams to move are collected from every league before any transfer happens, so
            // moving a team cannot change which teams another league sends up or down. The bottom
            // slice starts at Count - 3; for a 20-team league that is GetTeamsFromTable(17, 3).
            teamsTransferPromotion.AddRange(TournamentModel.FootballTournament[leagues[i].TournamentName].GetTeamsFromTable(0, 3));
            teamsTransferDemotion.AddRange(TournamentModel.FootballTournament[leagues[i].TournamentName].
                GetTeamsFromTable(TournamentModel.FootballTournament[leagues[i].TournamentName].TournamentParticipants.Count - 3, 3));
        }

        for (int i = 0; i < teamsTransferPromotion.Count; i++)
        {
            // The destination is read from the league named by the team's own TeamLeague.
            // TransferTeam returns early if that league's PromotionLeague is empty.
            TransferTeam(true, teamsTransferPromotion[i], TournamentModel.FootballTournament[teamsTransferPromotion[i].TeamLeague].PromotionLeague);
        }

        for (int i = 0; i < teamsTransferDemotion.Count; i++)
        {
            TransferTeam(false, teamsTransferDemotion[i], TournamentModel.FootballTournament[teamsTransferDemotion[i].TeamLeague].DegradationLeague);
        }
    }

    /// <summary>
    /// The order is required: the player event fires while the team is still in its old league, the
    /// removal uses team.TeamLeague while it still names the old league, and SetTeamLeague runs
    /// last. Setting it earlier would remove the team from the target instead.
    /// </summary>
    public static void TransferTeam(bool isPromotion, Team team, string targetLeague)
    {
        if (targetLeague == string.Empty || team.TeamLeague == targetLeague)
            return;

        CheckPlayerTeamPromotion(team, isPromotion, targetLeague);
        TournamentModel.FootballTournament[team.TeamLeague].RemoveParticipants(team.TeamName);

        //transfer this team to another league
        TournamentModel.FootballTournament[targetLeague].AddParticipants(team);

        TournamentModel.FootballTeams[team.TeamName].SetTeamLeague(targetLeague);
    }

    static void CheckPlayerTeamPromotion(Team targetTeam, bool isPromotion, string leagueTarget)
    {
        // The target must be a registered tournament even for non-player teams, because this
        // lookup comes before the name check.
        Tournament targetTournament = TournamentModel.FootballTournament[leagueTarget];
        if (targetTeam.TeamName == Singleton<GameManager>.Instance.player.CurrentTeamName)
        {
            UpdatePlayerTeamLeague(isPromotion, targetTournament);
        }
    }

    public static SeasonPhase CheckSeason()
    {
        // Reads the phase from the data sheet and broadcasts it together with the player's league.
        SeasonPhase season = TournamentData.GetSeasonPhase();
        SetCurrentSeasonPhase(season);

        return season;
    }

    public static void CheckTeamOffer()
    {
        SendTeamOffer(GetTeamOffer(Singleton<GameManager>.Instance.player));
    }

    public static List<Team> GetTeamOffer(Player playerData)
    {
        // The rating is combined from the player's base speed, strength and skill by MatchFormula.
        int playerRating = MatchFormula.GetPlayerStatsRating(playerData.BaseSpeed, playerData.BaseStrength, playerData.BaseSkill);
        // A team qualifies if it is available and its MinRatingOffer does not exceed the player's
        // rating.
        List<Team> teamAvailable = TournamentModel.FootballTeams.Values.ToList().FindAll(team => team.IsAvailable && !(team.MinRatingOffer > playerRating));

        // Sorted from highest to lowest requirement, so the best offers the player qualifies for
        // come first. With rating 70 and available teams requiring 80, 65, 60 and 50, the 80 team
        // is filtered out and the result is 65, 60, 50.
        teamAvailable.Sort(delegate (Team x, Team y)
        {
            return y.MinRatingOffer.CompareTo(x.MinRatingOffer);
        });

        // The offer list is capped at three; if fewer teams qualify, all of them are returned, and
        // none gives an empty list.
        int count = 0;
        if (teamAvailable.Count < 3)
            count = teamAvailable.Count;
        else
            count = 3;

        return teamAvailable.GetRange(0, count);
    }

    public static void CheckTeamPromotion()
    {
        // Promotion runs only when the sheet's season phase is End; otherwise nothing changes and
        // nothing is saved.
        if (TournamentData.GetSeasonPhase() == SeasonPhase.End)
        {
            UpdateTeamPromotion();
        }
    }

    public static void UpdateTeamPromotion()
    {
        UpdateTournamentPromotion();

        TournamentModel.SaveData();
    }

    /// <summary>
    /// Does nothing unless the sheet phase is End, which makes repeated calls in other phases
    /// harmless.
    /// </summary>
    public static void StartNewSeason()
    {
        if (TournamentData.GetSeasonPhase() != SeasonPhase.End)
            return;

        SetCurrentSeasonPhase(SeasonPhase.Start);

        // Key snapshot; both loops index it by position, and neither loop adds or removes
        // tournaments.
        List<string> tourns = TournamentModel.FootballTournament.Keys.ToList();

        for (int i = 0; i < TournamentModel.FootballTournament.Count; i++)
        {
            // Cups are reset first. initCup then refills them from the tables before the leagues'
            // own StartNewSeason runs in the second loop.
            if (TournamentModel.FootballTournament[tourns[i]].TournamentName.ToLower().Contains("cup"))
                TournamentModel.FootballTournament[tourns[i]].StartNewSeason();
        }

        initCup();

        for (int i = 0; i < TournamentModel.FootballTournament.Count; i++)
        {
            if (!TournamentModel.FootballTournament[tourns[i]].TournamentName.ToLower().Contains("cup"))
                TournamentModel.FootballTournament[tourns[i]].StartNewSeason();
        }

        // Fixtures are built after the resets, then the phase is broadcast again, the state is
        // saved, and the player is sent fresh team offers.
        GenerateTournamentFixtures();
        CheckSeason();
        TournamentModel.SaveData();
        CheckTeamOffer();
    }

    public static Tournament GetTournamentByName(string tournamentName)
    {
        return TournamentModel.FootballTournament[tournamentName];
    }

    public static List<Team> GetTournamentTable(string tournamentName)
    {
        return GetTournamentByName(tournamentName).GetTournamentTable();
    }

    /// <summary>
    /// Re-resolves the tournament by name, so the registered instance is used even if the argument
    /// is a different object.
    /// </summary>
    public static List<Team> GetTournamentTable(Tournament tournament)
    {
        return GetTournamentByName(tournament.TournamentName).GetTournamentTable();
    }

    /// <summary>
    /// Keys of the returned dictionary are week numbers; each value is that week's match list.
    /// </summary>
    public static Dictionary<int, List <FixtureMatch>> GetAllTournamentMatch(Tournament tournament)
    {
        return GetTournamentByName(tournament.TournamentName).GetAllMatch();
    }

    public static List<FixtureMatch> GetWeekTournamentMatch(Tournament tournament)
    {
        return GetTournamentByName(tournament.TournamentName).GetWeekMatch();
    }

    /// <summary>
    /// The first match supplies the tournament name, ID and week label for the whole list, so
    /// GetLastMatch must return at least one match or the [0] access throws.
    /// </summary>
    public static MatchFixtureData GetLastWeekResult(string tournamentName)
    {
        List<FixtureMatch> matches = GetLastTournamentMatch(tournamentName);
        string tournamentname = matches[0].MatchOwner;
        string tournamentId = GetTournamentID(matches[0].MatchOwner);
        string week = matches[0].MatchRound.ToString();
        return new MatchFixtureData(tournamentname, tournamentId, week, matches);
    }

    public static List<FixtureMatch> GetLastTournamentMatch(Tournament tournament)
    {
        return GetTournamentByName(tournament.TournamentName).GetLastMatch();
    }

    public static List<FixtureMatch> GetLastTournamentMatch(string tournamentName)
    {
        return GetLastTournamentMatch(GetTournamentByName(tournamentName));
    }


    public static List<FixtureMatch> GetTeamAllMatch(string teamName, Tournament tournament)
    {
        return GetTournamentByName(tournament.TournamentName).GetMatchPerTeam(teamName);
    }

    /// <summary>
    /// Collects the team's matches from every tournament and orders them by round only; List.Sort
    /// is unstable, so matches in the same round can come back in any order.
    /// </summary>
    public static List<FixtureMatch> GetTeamAllMatch(string teamName)
    {
        List<FixtureMatch> matches = new List<FixtureMatch>();
        List<string> tournNames = TournamentModel.FootballTournament.Keys.ToList();

        for (int i = 0; i < TournamentModel.FootballTournament.Count; i++)
        {
            matches.AddRange(GetTeamAllMatch(teamName, TournamentModel.FootballTournament[tournNames[i]]));
        }

        matches.Sort(delegate (FixtureMatch x, FixtureMatch y)
        {
            return x.MatchRound.CompareTo(y.MatchRound);
        });

        return matches;
    }

    /// <summary>
    /// The stored match is the one the player plays next; the log prints only the away side.
    /// </summary>
    static void SetNextPlayerMatch(FixtureMatch match)
    {
        Debug.Log("Set Next Opposition = " + match.AwayTeamName);
        TournamentModel.CurrentMatch = match;
    }

    /// <summary>
    /// Other teams' matches for the current week are simulated first, so the returned week group
    /// already holds their results.
    /// </summary>
    public static MatchFixtureData GetPreMatchData(string teamName)
    {
        SimulateNonTargetTeamMatch(teamName);
        List<FixtureMatch> matches = GetTeamNextWeekMatchList(teamName);

        matches.Shuffle<FixtureMatch>();

        // The player's match is picked regardless of whether it is already played; if the team is
        // not in the group, CurrentMatch is left as it was.
        FixtureMatch teamMatch = matches.Find(x => x.HomeTeamName == teamName || x.AwayTeamName == teamName);

        if (teamMatch != null)
        {
            SetNextPlayerMatch(teamMatch);
        }

        string tournamentname = string.Empty;
        string tournamentId = string.Empty;
        string week = string.Empty;

        // When no week group contains the team, the list is empty and the three labels stay empty
        // strings.
        if (matches.Count > 0)
        {
            tournamentname = matches[0].MatchOwner;
            tournamentId = GetTournamentByName(matches[0].MatchOwner).TournamentID;
            week = matches[0].MatchRound.ToString();
        }

        return new MatchFixtureData(tournamentname, tournamentId, week, matches);
    }

    public static FixtureMatch GetTeamNextMatchInfo(string teamName)
    {
        List<FixtureMatch> matches = GetTeamNextWeekMatchList(teamName);

        // Returns null when the team's current week group has no unplayed match for it.
        return matches.Find(x => (x.HomeTeamName == teamName || x.AwayTeamName == teamName) && !x.isMatchPlayed);
    }

    public static List<FixtureMatch> GetTeamNextWeekMatchList(string teamName)
    {
        List<List<FixtureMatch>> weekMatch = GetWeekWorldMatch();
        List<FixtureMatch> match = new List<FixtureMatch>();

        for (int i = 0; i < weekMatch.Count; i++)
        {
            // Takes the first group, in round order, that mentions the team, so a team in both a
            // cup and a league this week gets only the earlier-sorted group.
            if (weekMatch[i].Any(x => x.HomeTeamName == teamName || x.AwayTeamName == teamName))
            {
                match = weekMatch[i];
                break;
            }
        }

        return match;
    }

    public static List<List<FixtureMatch>> GetAllNonPlayedWorldMatch()
    {
        List<List<FixtureMatch>> allMatch = GetAllWorldMatch();
        List<List<FixtureMatch>> nonPlayedMatch = new List<List<FixtureMatch>>();

        for (int i = 0; i < allMatch.Count; i++)
        {
            // A whole week group is judged by its first match only, so every group must be
            // non-empty.
            if (!allMatch[i][0].isMatchPlayed)
                nonPlayedMatch.Add(allMatch[i]);
        }

        return nonPlayedMatch;
    }

    public static List<List<FixtureMatch>> GetWeekWorldMatch()
    {
        List<List<FixtureMatch>> nonPlayedMatch = GetAllNonPlayedWorldMatch();
        List<List<FixtureMatch>> weekMatch = new List<List<FixtureMatch>>();
        for (int i = 0; i < nonPlayedMatch.Count; i++)
        {
            // nonPlayedMatch[0][0] belongs to the earliest unplayed round because the groups are
            // sorted by round, so only groups from that round are kept. With no unplayed groups
            // the loop body never runs, and the [0][0] access never happens.
            if (nonPlayedMatch[i].Any(x => x.MatchRound == nonPlayedMatch[0][0].MatchRound) && !weekMatch.Contains(nonPlayedMatch[i]))
                weekMatch.Add(nonPlayedMatch[i]);
        }

        return weekMatch;
    }

    public static List<List<FixtureMatch>> GetAllWorldMatch()
    {
        List<List<FixtureMatch>> allMatch = new List<List<FixtureMatch>>();
        List<string> tournNames = TournamentModel.FootballTournament.Keys.ToList();

        for (int i = 0; i < TournamentModel.FootballTournament.Count; i++)
        {
            // Every week of every tournament becomes a separate group, whether it is played or
            // not.
            Dictionary<int, List<FixtureMatch>> tournMatch = GetAllTournamentMatch(TournamentModel.FootballTournament[tournNames[i]]);
            List<int> weeks = tournMatch.Keys.ToList();

            for (int j = 0; j < tournMatch.Count; j++)
            {
                allMatch.Add(tournMatch[weeks[j]]);
            }
        }

        // Groups are ordered by round ascending; within one round the tournament names are
        // compared in reverse, so a "Premier" group comes before a "Cup" group.
        allMatch.Sort(delegate (List<FixtureMatch> x, List<FixtureMatch> y)
        {
            int k = x[0].MatchRound.CompareTo(y[0].MatchRound);

            if (k == 0)
                k = y[0].MatchOwner.CompareTo(x[0].MatchOwner);

            return k;
        });



        return allMatch;
    }

    /// <summary>
    /// Only the tournament's current week is processed; matches already played are skipped but
    /// still included in the returned list.
    /// </summary>
    public static List<FixtureMatch> SimulateWeekGame(Tournament tournament)
    {
        List<FixtureMatch> matches = GetWeekTournamentMatch(tournament);

        for (int i = 0; i < matches.Count; i++)
        {
            if (matches[i].isMatchPlayed)
                continue;

            DoGameSimulation(matches[i]);
        }

        return matches;
    }

    public static List<FixtureMatch> SimulateWeekGame(string tournamentName)
    {
        return SimulateWeekGame(GetTournamentByName(tournamentName));
    }

    public static bool isExhibitionMatch(FixtureMatch match)
    {
        // Both checks are case-insensitive substring tests on the owning tournament's name.
        return match.MatchOwner.ToLower().Contains("exhibition");
    }

    public static bool isCupMatch(FixtureMatch match)
    {
        return match.MatchOwner.ToLower().Contains("cup");
    }

    /// <summary>
    /// The match is closed first. Exhibition matches then stop here, so no tournament's stats or
    /// results change; other matches update participant stats before the match result.
    /// </summary>
    public static void FinishMatch(FixtureMatch match)
    {
        match.FinishMatch();

        if (!isExhibitionMatch(match))
        {
            UpdateParticipantStats(match);
            UpdateMatchResult(match);
        }
    }


    public static void UpdateMatchResult(FixtureMatch match)
    {
        GetTournamentByName(match.MatchOwner).UpdateMatchResult(match);
    }

    public static void UpdateParticipantStats(FixtureMatch match)
    {
        GetTournamentByName(match.MatchOwner).UpdateParticipantStats(match);
    }

    public static bool IsTournamentEnded(string tournamentName)
    {
        return GetTournamentByName(tournamentName).IsEnded();
    }

    public static bool isTeamStillHaveMatch(string teamName)
    {
        List<List<FixtureMatch>> nonPlayedMatch = GetAllNonPlayedWorldMatch();

        // Only groups whose first match is unplayed are scanned, and a match for the team must
        // itself be unplayed to count.
        for (int i = 0; i < nonPlayedMatch.Count; i++)
        {
            if (nonPlayedMatch[i].Any(x => (x.HomeTeamName == teamName || x.AwayTeamName == teamName) && !x.isMatchPlayed))
                return true;
        }


        // Reached only when the team has no unplayed match. Every remaining unplayed match in all
        // tournaments is then simulated so they can finish.
        for (int i = 0; i < nonPlayedMatch.Count; i++)
        {
            for (int j = 0; j < nonPlayedMatch[i].Count; j++)
            {
                if (!nonPlayedMatch[i][j].isMatchPlayed)
                    DoGameSimulation(nonPlayedMatch[i][j]);
            }
        }
        return false;
    }

    /// <summary>
    /// The score from MatchFormula is written onto the fixture before FinishMatch, so the
    /// tournament records the simulated result.
    /// </summary>
    public static MatchResult DoGameSimulation(FixtureMatch match)
    {
        MatchResult result = MatchFormula.GetMatchResult(match);
        match.UpdateMatchResult(result.HomeScore, result.AwayScore);
        FinishMatch(match);

        return result;
    }

    public static void CheckTeamProgressOnTournament(string teamName, string tournamentName)
    {
        Tournament tournament = GetTournamentByName(tournamentName);
        TournamentParticipantStatus progressStatus = tournament.CheckParticipantsStatus(teamName);
        SendTeamProgression(progressStatus, teamName, tournament);
    }

    #region Winners
    /// <summary>
    /// Only ended tournaments are asked for a winner, and those whose GetWinner returns null are
    /// left out.
    /// </summary>
    public static List<TournamentInfo> GetAllTournamentWinner()
    {
        List<Tournament> finishedTournaments = TournamentModel.FootballTournament.Values.ToList().FindAll(x => x.IsEnded());

        List<TournamentInfo> winners = new List<TournamentInfo>();

        for (int i = 0; i < finishedTournaments.Count; i++)
        {
            Team winnerTeam = finishedTournaments[i].GetWinner();

            if (winnerTeam != null)
                winners.Add(new TournamentInfo(finishedTournaments[i], winnerTeam));
        }
        return winners;
    }
    #endregion

    public static TournamentInfo GetTournamentWinner(Tournament tournament)
    {
        return GetTournamentWinner(tournament.TournamentName);
    }

    public static TournamentInfo GetTournamentWinner(FixtureMatch match)
    {
        // A null match is routed through the empty-name case, which returns an info object with no
        // tournament and no winner.
        if (match == null)
            return GetTournamentWinner(string.Empty);

        return GetTournamentWinner(match.MatchOwner);
    }

    public static TournamentInfo GetTournamentWinner(string tournamentName)
    {
        if (tournamentName == string.Empty)
            return new TournamentInfo(null, null);

        Tournament tournament = GetTournamentByName(tournamentName);
        Team winner = tournament.GetWinner();

        return new TournamentInfo(tournament, winner);
    }


    public static FixtureMatch GetExhibitionMatch(string playerTeamName)
    {
        Tournament tournament = GetTeamLeague(playerTeamName);
        List<Team> opponents = tournament.TournamentParticipants;
        Team oppositionTeam;

        // Random.Range with ints excludes its upper bound, so any participant index can be drawn.
        // The loop ends only if the league holds at least one team other than the player's.
        do
        {
            oppositionTeam = opponents.ElementAt(UnityEngine.Random.Range(0, opponents.Count));
        }
        while (oppositionTeam.TeamName == playerTeamName);


        // Exhibition fixtures use round 0 with the player's team at home. Their owner name is what
        // isExhibitionMatch later detects.
        FixtureMatch match = new FixtureMatch("Exhibition", 0, playerTeamName, oppositionTeam.TeamName);
        SetNextPlayerMatch(match);
        return match;
    }

    public static int GetTournamentLevel(string tournamentName)
    {
        int level = 0;

        // An exhibition has no tournament of its own, so it takes the level of the player's
        // current league through one recursive call.
        if (tournamentName.ToLower().Contains("exhibition"))
        {
            level = GetTournamentLevel(GetTeamCurrentLeague(Singleton<GameManager>.Instance.player.CurrentTeamName));
        }
        else
        {
            level = GetTournamentByName(tournamentName).Level;
        }

        return level;
    }

    public static void SimulateNonTargetTeamMatch(string teamName)
    {
        List<List<FixtureMatch>> weekMatch = GetWeekWorldMatch();
        List<List<FixtureMatch>> cupMatch = new List<List<FixtureMatch>>();
        List<List<FixtureMatch>> leagueMatch = new List<List<FixtureMatch>>();

        // If any cup plays this week, only cup groups are considered; otherwise every group of the
        // week is. For example, a week with a Cup group holding the player and a league group
        // simulates nothing. A week with League A (player) and League B simulates League B.
        cupMatch.AddRange(weekMatch.FindAll(x => x[0].MatchOwner.ToLower().Contains("cup")));

        if (cupMatch.Count < 1)
            cupMatch = weekMatch;

        for (int i = 0; i < cupMatch.Count; i++)
        {
            bool isMatchExist = false;
            if (cupMatch[i].Any(x => (x.HomeTeamName == teamName || x.AwayTeamName == teamName) && !x.isMatchPlayed))
            {
                isMatchExist = true;
            }

            // Groups in which the team still has an unplayed match are left for the player;
            // despite its name, leagueMatch collects every other group.
            if (!isMatchExist)
                leagueMatch.Add(cupMatch[i]);
        }



        if (leagueMatch.Count > 0)
        {
            for (int i = 0; i < leagueMatch.Count; i++)
            {
                // Simulates the owning tournament's whole current week, as returned by its
                // GetWeekMatch, rather than just the listed group.
                SimulateWeekGame(GetTournamentByName(leagueMatch[i][0].MatchOwner));
            }
        }
    }
}
