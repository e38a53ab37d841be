/*
 * Tracks a football competition's teams and per-round fixtures. A base class holds the participant
 * list and a map from round number to that round's matches, and two subclasses add the rules for a
 * double round-robin league and a knockout cup. Callers add participants, generate a fixture, then
 * feed played matches through UpdateParticipantStats and UpdateMatchResult. Recording a result
 * checks whether every match of CurrentRound is played and, if so, moves CurrentRound forward by
 * roundIncrement; the cup also knocks out losers and draws the next round from the teams still
 * eligible. GetWinner reports a winner only once per season, guarded by isWinnerAnnounced, which
 * StartNewSeason clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Google2u;
using UnityEngine.UI;

namespace Soccer.Tournament
{
    /// <summary>
    /// Shared state and bookkeeping for every competition type; in this class IsEnded always
    /// returns true and GetWinner always returns null, so League and Cup supply the real rules.
    /// Fixture generation pairs teams by their position in TournamentParticipants, and that order
    /// is changed in place by both shuffling and table sorting.
    /// </summary>
    [System.Serializable]
    public class Tournament
    {
        #region Variables

        public string TournamentID;
        public string TournamentName;
        public int Level = 1;
        public TournamentType MatchSystem;

        /// <summary>
        /// Key into TournamentRoundMatches for the round now being played; isNewRound adds
        /// roundIncrement to it once every match under this key is played.
        /// </summary>
        public int CurrentRound = 1;
        public bool IsRunning;
        /// <summary>
        /// Step between round keys: League uses 1, Cup uses its StartingWeek, so a cup starting at
        /// week 3 plays rounds 3, 6, 9 and so on.
        /// </summary>
        public int roundIncrement;
        /// <summary>
        /// Set by GetWinner the first time it returns a team, after which GetWinner returns null
        /// until StartNewSeason clears it.
        /// </summary>
        public bool isWinnerAnnounced;
        public string PromotionLeague = string.Empty;
        public string DegradationLeague = string.Empty;

        public List<Team> TournamentParticipants = new List<Team>();
        /// <summary>
        /// Round number to the matches scheduled in it; the list instances are handed out directly
        /// by GetWeekMatch and GetAllMatch, so changes made through them change this map.
        /// </summary>
        public Dictionary<int, List<FixtureMatch>> TournamentRoundMatches = new Dictionary<int, List<FixtureMatch>>();

        #endregion Variables

        #region IsEnded

        /// <summary>
        /// GetLastMatch depends on this; in the base class the knockout branch there is chosen
        /// whenever MatchSystem is Knockout.
        /// </summary>
        public virtual bool IsEnded()
        {
            return true;
        }

        #endregion IsEnded

        #region Setter&Getter

        public void SetTournamentID(string id)
        {
            TournamentID = id;
        }

        public void SetPromotionLeague(string leagueName)
        {
            PromotionLeague = leagueName;
        }

        public void SetDegradationLeague(string leagueName)
        {
            DegradationLeague = leagueName;
        }

        public void SetTournamentName(string name)
        {
            TournamentName = name;
        }

        public void SetTournamentLevel(int level)
        {
            Level = level;
        }

        public void SetTournamentType(TournamentType type)
        {
            MatchSystem = type;
        }

        public virtual void SetIncrementRound(int startingRound)
        {
            roundIncrement = startingRound;
        }

        public virtual void SetRound(int startingRound)
        {
            CurrentRound = startingRound;
        }

        public void SetTournamentParticipants(List<Team> competitionTeams)
        {
            foreach (var team in competitionTeams)
            {
                AddParticipants(team);
            }
        }

        /// <summary>
        /// Adds the team only if no participant has the same name ignoring case, then refreshes the
        /// stored entry through the virtual UpdateParticipants, so a team already present gets its
        /// data updated instead of being listed twice.
        /// </summary>
        public virtual void AddParticipants(Team team)
        {
            //check is team exist in participants
            if (!TournamentParticipants.Exists(x => x.TeamName.ToLower() == team.TeamName.ToLower()))
            {
                TournamentParticipants.Add(team);
            }

            UpdateParticipants(team);
        }

        public virtual void UpdateParticipants(Team team)
        {
            TournamentParticipants.Find(x => x.TeamName == team.TeamName).UpdateTeamData(team);
        }

        public virtual Team GetWinner()
        {
            return null;
        }

        /// <summary>
        /// Sorts the participant list in place first, so the order of TournamentParticipants
        /// changes as a side effect; GetRange(0, 3) then returns the top three, and a range past
        /// the end of the list throws.
        /// </summary>
        public virtual List<Team> GetTeamsFromTable(int startFrom, int Total)
        {
            return GetSortedTournamentTable().GetRange(startFrom, Total);
        }

        public void SetTournamentMatches(Dictionary<int, List<FixtureMatch>> tournamentMatches)
        {
            TournamentRoundMatches = tournamentMatches;
        }

        public void UpdateMatchResult(List<FixtureMatch> matches)
        {
            foreach (var match in matches)
            {
                UpdateMatchResult(match);
            }
        }

        /// <summary>
        /// Replaces the stored match that has the same round, home name and away name with the one
        /// passed in, throwing if that round holds no such pairing; isNewRound runs even when the
        /// round key is absent.
        /// </summary>
        public void UpdateMatchResult(FixtureMatch match)
        {
            if (TournamentRoundMatches.ContainsKey(match.MatchRound))
            {
                var _currentMatch = TournamentRoundMatches[match.MatchRound].First(x => x.HomeTeamName == match.HomeTeamName && x.AwayTeamName == match.AwayTeamName);
                var _currentMatchIndex = TournamentRoundMatches[match.MatchRound].IndexOf(_currentMatch);
                TournamentRoundMatches[match.MatchRound][_currentMatchIndex] = match;
            }

            isNewRound();
        }

        protected virtual bool isNewRound()
        {
            // Reads the dictionary by indexer, so an entry for CurrentRound must exist or a
            // KeyNotFoundException is thrown.
            var isNewRound = !TournamentRoundMatches[CurrentRound].Any(x => x.isMatchPlayed == false);

            if (isNewRound)
            {
                // For example CurrentRound 1 with increment 1 becomes 2; a cup on round 3 with
                // increment 3 becomes 6.
                SetRound(CurrentRound + roundIncrement);
            }

            return isNewRound;
        }

        public void AddMatches(List<FixtureMatch> matches)
        {
            foreach (var match in matches)
            {
                AddMatches(match);
            }
        }

        /// <summary>
        /// Groups the match under its MatchRound, creating the list the first time that round is
        /// seen; no duplicate check is made.
        /// </summary>
        public void AddMatches(FixtureMatch match)
        {
            if (TournamentRoundMatches.ContainsKey(match.MatchRound))
            {
                TournamentRoundMatches[match.MatchRound].Add(match);
            }
            else
            {
                TournamentRoundMatches.Add(match.MatchRound, new List<FixtureMatch>());
                TournamentRoundMatches[match.MatchRound].Add(match);
            }
        }

        public Dictionary<int, List<FixtureMatch>> GetAllMatch()
        {
            return TournamentRoundMatches;
        }

        public List<FixtureMatch> GetWeekMatch()
        {
            if (TournamentRoundMatches.ContainsKey(CurrentRound))
            {
                return TournamentRoundMatches[CurrentRound];
            }
            else
            {
                return new List<FixtureMatch>();
            }
        }

        /// <summary>
        /// Knockout competitions that have finished report the current round, because the cup never
        /// advances past its final round; otherwise the round one step back is returned if it
        /// exists, else the current round, which must exist.
        /// </summary>
        public List<FixtureMatch> GetLastMatch()
        {
            if (IsEnded() && MatchSystem == TournamentType.Knockout)
            {
                return GetWeekMatch();
            }
            else if (TournamentRoundMatches.ContainsKey(CurrentRound - roundIncrement))
            {
                return TournamentRoundMatches[CurrentRound - roundIncrement];
            }
            else
            {
                return TournamentRoundMatches[CurrentRound];
            }
        }

        /// <summary>
        /// Returns an empty list when the name is not a participant; otherwise scans every round
        /// and collects each match where the team plays at home or away.
        /// </summary>
        public List<FixtureMatch> GetMatchPerTeam(string teamName)
        {
            List<FixtureMatch> _fixtureMatches = new List<FixtureMatch>();
            Team _team = TournamentParticipants.Find(x => x.TeamName == teamName);

            if (_team != null)
            {
                foreach (var fixtureBundle in TournamentRoundMatches.Values)
                {
                    foreach (var fixture in fixtureBundle)
                    {
                        if (fixture.HomeTeamName == teamName || fixture.AwayTeamName == teamName)
                        {
                            _fixtureMatches.Add(fixture);
                        }
                    }
                }
            }

            return _fixtureMatches;
        }

        public virtual void UpdateParticipantStats(List<FixtureMatch> matches)
        {
            foreach (var match in matches)
            {
                UpdateParticipantStats(match);
            }
        }

        /// <summary>
        /// Both lookups use First, which throws if either team name is not a participant; each side
        /// then receives its own match data from the fixture.
        /// </summary>
        public virtual void UpdateParticipantStats(FixtureMatch match)
        {
            Team _homeTeam = TournamentParticipants.First(x => x.TeamName == match.HomeTeamName);
            int _currentHome = TournamentParticipants.IndexOf(_homeTeam);

            Team _awayTeam = TournamentParticipants.First(y => y.TeamName == match.AwayTeamName);
            int _currentAway = TournamentParticipants.IndexOf(_awayTeam);

            if (_homeTeam != null)
            {
                TournamentParticipants[_currentHome].UpdateTeamStats(match.homeMatchData);
            }

            if (_awayTeam != null)
            {
                TournamentParticipants[_currentAway].UpdateTeamStats(match.awayMatchData);
            }
        }

        public bool CheckParticipants(string teamName)
        {
            var participant = TournamentParticipants.Find(x => x.TeamName == teamName);
            return participant.isEligibleForPlay;
        }

        /// <summary>
        /// Marks the team ineligible instead of removing it, so it stays in the table and in past
        /// fixtures; a name that is not present is ignored.
        /// </summary>
        public void DisableTeam(string teamName)
        {
            if (TournamentParticipants.Exists(team => team.TeamName == teamName))
            {
                var disabledTeam = TournamentParticipants.Find(team => team.TeamName == teamName);

                if (Debug.isDebugBuild)
                    Debug.Log("Disable " + disabledTeam.TeamName + " From " + TournamentName);

                TournamentParticipants[TournamentParticipants.IndexOf(disabledTeam)].UpdateTeamStatus(false);
            }
        }

        public void RemoveParticipants(string teamName)
        {
            if (TournamentParticipants.Any(team => team.TeamName == teamName))
            {
                TournamentParticipants.Remove(TournamentParticipants.Find(x => x.TeamName == teamName));
            }
        }

        public void RemoveParticipants(Team team)
        {
            RemoveParticipants(team.TeamName);
        }

        /// <summary>
        /// Sort works in place and returns the same list, so this assignment keeps the same
        /// instance.
        /// </summary>
        public List<Team> GetTournamentTable()
        {
            TournamentParticipants = GetSortedTournamentTable();

            return TournamentParticipants;
        }

        /// <summary>
        /// Orders by points (3 per win, 1 per draw), then wins, draws, goal difference, all
        /// descending, then name ascending using culture-aware string comparison. Example: A with 2
        /// wins and 1 draw and B with 1 win and 4 draws both have 7 points, so A is placed first on
        /// wins.
        /// </summary>
        public List<Team> GetSortedTournamentTable()
        {
            TournamentParticipants.Sort((X, Y) =>
            {
                // Points
                int result = (Y.TotalWin * 3 + Y.TotalDraw * 1).CompareTo(X.TotalWin * 3 + X.TotalDraw * 1);

                // Wins
                if (result == 0)
                {
                    result = Y.TotalWin.CompareTo(X.TotalWin);
                }

                // Draws
                if (result == 0)
                {
                    result = Y.TotalDraw.CompareTo(X.TotalDraw);
                }

                // Goal-difference
                if (result == 0)
                {
                    result = (Y.TotalGoal - Y.TotalConceded).CompareTo((X.TotalGoal - X.TotalConceded));
                }

                // Team name
                if (result == 0)
                {
                    result = X.TeamName.CompareTo(Y.TeamName);
                }

                return result;
            }); // Sorting.
            return TournamentParticipants;
        }

        /// <summary>
        /// Marks the tournament running and calls Shuffle on the participant list before subclasses
        /// pair teams by list position; for a cup, IsRunning changes how AddParticipants behaves.
        /// </summary>
        public virtual void GenerateFixture()
        {
            IsRunning = true;
            TournamentParticipants.Shuffle();
        }

        public List<Team> GetEligibleParticipants()
        {
            return TournamentParticipants.FindAll(x => x.isEligibleForPlay);
        }

        /// <summary>
        /// KickedOut covers both a name that is not listed and an ineligible team; Idle means no
        /// winner is decided yet, otherwise the result is Winning or Failed depending on whether
        /// this team is the winner.
        /// </summary>
        public TournamentParticipantStatus CheckParticipantsStatus(string teamName)
        {
            bool isCurrentlyParticipating = TournamentParticipants.Any(x => x.TeamName == teamName && x.isEligibleForPlay);

            TournamentParticipantStatus _status = TournamentParticipantStatus.Idle;

            if (!isCurrentlyParticipating)
            {
                _status = TournamentParticipantStatus.KickedOut;
            }
            else
            {
                // GetWinner sets isWinnerAnnounced; the flag is put back, so a status check neither
                // needs nor uses up the one-time winner announcement.
                bool announced = isWinnerAnnounced;
                isWinnerAnnounced = false;
                var _winner = GetWinner();
                isWinnerAnnounced = announced;
                if (_winner != null)
                {
                    if (_winner.TeamName == teamName)
                    {
                        _status = TournamentParticipantStatus.Winning;
                    }
                    else
                    {
                        _status = TournamentParticipantStatus.Failed;
                    }
                }
            }

            return _status;
        }

        /// <summary>
        /// Clears fixtures and the running and winner flags but keeps the participant list;
        /// subclasses reset rounds and team data.
        /// </summary>
        public virtual void StartNewSeason()
        {
            IsRunning = false;
            isWinnerAnnounced = false;
            TournamentRoundMatches.Clear();
        }

        #endregion Setter&Getter

    }

    /// <summary>
    /// Round-robin competition in which every pair of teams meets twice, once at each home ground,
    /// and the winner is the top of the sorted table once every fixture is played.
    /// </summary>
    [System.Serializable]
    public class League : Tournament
    {

        #region Constructor

        public League() { }

        /// <summary>
        /// Starts at round 1 and steps by 1, so fixture weeks map directly to round keys 1, 2, 3
        /// and so on.
        /// </summary>
        public League(LeaguesRow leagueData)
        {
            SetTournamentName(leagueData.Name);
            SetTournamentType(TournamentType.RoundRobin);
            SetTournamentID(leagueData.ImageName);
            SetPromotionLeague(leagueData.PromotionLeague);
            SetDegradationLeague(leagueData.DegradationLeague);
            SetRound(1);
            SetIncrementRound(1);
            SetTournamentLevel(leagueData.Level);
        }

        #endregion Constructor

        #region Functions

        /// <summary>
        /// Replaces all fixtures with a new double round-robin schedule built from the shuffled
        /// participant order.
        /// </summary>
        public override void GenerateFixture()
        {
            base.GenerateFixture();
            var leagueName = TournamentName;
            var teams = TournamentParticipants;

            // Double round robin: 4 teams give 6 weeks of 2 matches. An odd count gets one empty
            // slot, so each week the team drawn against it has no match.
            var slots = teams.Count + teams.Count % 2;
            // With 5 teams: slots is 6, giving 10 weeks of 3 pairings each, one of which involves
            // the empty slot and is skipped.
            var matchWeekNumber = (slots - 1) * 2;
            var matchesPerWeek = slots / 2;

            var matchRound = new Dictionary<int, List<FixtureMatch>>();
            var storedMatches = new List<FixtureMatch>();

            for (var week = 0; week < matchWeekNumber; week++)
            {
                var clubMatch = new List<FixtureMatch>();
                var weekNumber = week + 1;

                for (var match = 0; match < matchesPerWeek; match++)
                {
                    var match1 = (week + match) % (slots - 1);
                    // Circle method: the last slot stays fixed at slot 0 and the others rotate
                    // each week. With 4 teams, week 1 pairs (0,3),(1,2) and week 2 pairs
                    // (1,3),(2,0).
                    var match2 = (slots - 1 - match + week) % (slots - 1);

                    if (match == 0)
                    {
                        match2 = slots - 1;
                    }

                    // The index equal to teams.Count is the empty slot that only exists for an odd
                    // team count; its opponent sits out that week.
                    if (match2 == teams.Count)
                    {
                        continue;
                    }

                    // Week indices past the halfway point repeat the first half's pairings because
                    // of the modulo, so a pairing already stored with this home and away
                    // orientation is written reversed to give the return leg.
                    var isReturnLeg = storedMatches.Exists((fixture) => fixture.HomeTeamName == teams[match1].TeamName && fixture.AwayTeamName == teams[match2].TeamName);

                    if (isReturnLeg)
                    {
                        // The round key is weekNumber times CurrentRound, which gives keys 1 to N
                        // while CurrentRound is 1.
                        clubMatch.Add(new FixtureMatch(leagueName, weekNumber * CurrentRound, teams[match2].TeamName, teams[match1].TeamName));
                    }
                    else
                    {
                        clubMatch.Add(new FixtureMatch(leagueName, weekNumber * CurrentRound, teams[match1].TeamName, teams[match2].TeamName));
                    }


                }

                storedMatches.AddRange(clubMatch);

                matchRound.Add(weekNumber * CurrentRound, clubMatch);
            }

            // Replaces the existing dictionary instead of merging into it.
            SetTournamentMatches(matchRound);
        }

        /// <summary>
        /// Keeps the teams for the new season but clears their accumulated data and restarts from
        /// round 1.
        /// </summary>
        public override void StartNewSeason()
        {
            base.StartNewSeason();
            SetRound(1);
            SetIncrementRound(1);
            foreach (var participant in TournamentParticipants)
            {
                participant.ResetData();
            }
        }

        /// <summary>
        /// True only when no round holds an unplayed match; with no fixtures at all it is true.
        /// </summary>
        public override bool IsEnded()
        {
            var isEnded = true;
            var _roundMatch = TournamentRoundMatches.Values.ToList();
            for (int i = 0; i < _roundMatch.Count; i++)
            {
                if (_roundMatch[i].Any(x => x.isMatchPlayed == false))
                {
                    isEnded = false;
                }
            }

            return isEnded;
        }

        /// <summary>
        /// Sorts the table in place and takes its first team; later calls return null until
        /// StartNewSeason clears isWinnerAnnounced.
        /// </summary>
        public override Team GetWinner()
        {
            Team _winner = null;

            if (IsEnded() && !isWinnerAnnounced)
            {
                GetSortedTournamentTable();
                _winner = TournamentParticipants[0];
                isWinnerAnnounced = true;
            }

            return _winner;
        }

        /// <summary>
        /// Sets the league name on the object passed in, whether it was newly added or already
        /// present.
        /// </summary>
        public override void AddParticipants(Team team)
        {
            base.AddParticipants(team);
            team.SetTeamLeague(TournamentName);
        }
        #endregion Functions

    }

    /// <summary>
    /// Single-elimination competition: each played match disables its loser, and when a round is
    /// finished the next round is drawn from the teams still eligible until at most one remains.
    /// </summary>
    [System.Serializable]
    public class Cup : Tournament
    {

        #region Constructor

        public Cup() { }

        /// <summary>
        /// Round and step both come from StartingWeek, so rounds are StartingWeek, twice
        /// StartingWeek, and so on.
        /// </summary>
        public Cup(CupsRow cupData)
        {
            SetTournamentName(cupData.Name);
            SetTournamentID(cupData.ImageName);
            SetTournamentType(TournamentType.Knockout);
            SetRound(cupData.StartingWeek);
            SetIncrementRound(cupData.StartingWeek);
            SetTournamentLevel(cupData.Level);
        }

        #endregion Constructor

        #region Functions

        /// <summary>
        /// Advances and draws the next round only if the current round is complete and more than
        /// one team is still eligible. Eligibility is changed by UpdateParticipantStats, so losers
        /// must be disabled before their results go through UpdateMatchResult, or the new draw
        /// still includes them.
        /// </summary>
        protected override bool isNewRound()
        {
            var isNewRound = !TournamentRoundMatches[CurrentRound].Any(x => x.isMatchPlayed == false);
            var isEndGame = IsEnded();
            if (isNewRound && !isEndGame)
            {
                SetRound(CurrentRound + roundIncrement);
                GenerateFixture();
            }

            return isNewRound && !isEndGame;
        }

        /// <summary>
        /// Ended when one or zero eligible teams remain, regardless of how many fixtures exist.
        /// </summary>
        public override bool IsEnded()
        {
            if (TournamentParticipants.FindAll(x => x.isEligibleForPlay).Count > 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the only remaining eligible team once; later calls return null until the season
        /// restarts.
        /// </summary>
        public override Team GetWinner()
        {
            Team _winner = null;

            if (IsEnded() && !isWinnerAnnounced)
            {
                _winner = TournamentParticipants.Find(x => x.isEligibleForPlay);
                isWinnerAnnounced = true;
            }

            return _winner;
        }

        /// <summary>
        /// A level score counts as a home defeat: with 2-2 the home team is disabled. The base list
        /// overload calls this override for each match.
        /// </summary>
        public override void UpdateParticipantStats(FixtureMatch match)
        {
            base.UpdateParticipantStats(match);
            //Cup KnockOut Scenario
            if (match.HomeScore > match.AwayScore)
            {
                DisableTeam(match.AwayTeamName);
            }
            else
            {
                DisableTeam(match.HomeTeamName);
            }
        }

        /// <summary>
        /// Pairs eligible teams from the ends inward: position 0 against the last, 1 against the
        /// second to last, and so on. With 4 teams the matches are 3 vs 0 and 2 vs 1.
        /// </summary>
        public override void GenerateFixture()
        {
            base.GenerateFixture();
            var cupName = TournamentName;
            List<Team> currentParticipants =
                TournamentParticipants.FindAll(x => x.isEligibleForPlay);
            // With an odd count the middle team gets no match and stays eligible into the next
            // round; with one team no match is made.
            var matchesPerWeek = currentParticipants.Count / 2;
            var knockOutMatches = new List<FixtureMatch>();

            for (var match = 0; match < matchesPerWeek; match++)
            {
                var match1 = (match) % (currentParticipants.Count - 1);
                var match2 = (currentParticipants.Count - 1 - match) % (currentParticipants.Count - 1);

                if (match == 0)
                {
                    match2 = currentParticipants.Count - 1;
                }

                // The later position is entered as the home side.
                knockOutMatches.Add(new FixtureMatch(cupName, CurrentRound, currentParticipants[match2].TeamName, currentParticipants[match1].TeamName));
            }

            // Appends to any existing matches for CurrentRound instead of replacing the schedule.
            AddMatches(knockOutMatches);
        }

        /// <summary>
        /// While a cup is running no new team can join; an incoming team only refreshes the data of
        /// a stored team with the same TeamId.
        /// </summary>
        public override void AddParticipants(Team team)
        {
            if (!IsRunning)
            {
                base.AddParticipants(team);
            }
            else
            {
                UpdateParticipants(team);
            }
        }

        /// <summary>
        /// Does nothing before the cup starts or when no stored team has this TeamId; the base
        /// AddParticipants also reaches this override, so adding a team before the start does not
        /// refresh an existing entry.
        /// </summary>
        public override void UpdateParticipants(Team team)
        {
            var storedTeam = TournamentParticipants.Find(x => x.TeamId == team.TeamId);
            if (IsRunning && storedTeam != null)
            {
                // Keeps the stored eligibility so a refresh cannot bring back a knocked-out team.
                // The caller's object is changed as well.
                team.isEligibleForPlay = storedTeam.isEligibleForPlay;

                TournamentParticipants.Find(x => x.TeamId == team.TeamId).UpdateTeamData(team);
            }
        }

        /// <summary>
        /// Resets the round to the stored step, which equals StartingWeek, and empties the
        /// participant list, so teams must be added again each season.
        /// </summary>
        public override void StartNewSeason()
        {
            base.StartNewSeason();
            SetRound(roundIncrement);
            SetIncrementRound(roundIncrement);
            TournamentParticipants.Clear();
        }

        #endregion Functions
    }
}
