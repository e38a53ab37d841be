/*
 * FixtureMatch represents one scheduled match between two named teams and turns its final score
 * into per-team tallies. Scores are either set directly or built up goal by goal with AddScore.
 * FinishMatch then marks the match played and fills homeMatchData and awayMatchData through
 * getTeamMatchData, and Team.UpdateTeamStats adds those tallies to a team's totals.
 */
using UnityEngine;

namespace Soccer.Tournament{
/// <summary>
/// This is one match's contribution to a team's totals, and when getTeamMatchData builds it, Play
/// is 1 and exactly one of Win, Draw and Lose is 1.
/// </summary>
public struct TeamMatchData{
	public int Play;
	public int Win;
	public int Draw;
	public int Lose;
	public int Goal;
	public int Conceded;

	public TeamMatchData(int play, int win, int draw, int lose, int goal, int conceded ){
		Play=play;
			Win= win;
			Draw=draw;
			Lose=lose;
			Goal=goal;
			Conceded=conceded;
	}
	
}
	public class FixtureMatch {
		public int MatchRound;			//Match Round in fixture // start from 1 
		public string MatchOwner;		//Fixture team owner
		public string HomeTeamName;		//Home Team Name
		public string AwayTeamName;		//Away Team Name
		public int HomeScore;			//Home Team Score
		public int AwayScore;			//Away Team Score
		
		public bool isMatchPlayed;		//match played
		public TeamMatchData homeMatchData;
		public TeamMatchData awayMatchData;
		
		public FixtureMatch()
		{}

		public FixtureMatch(string matchOwner){
			this.MatchOwner = matchOwner;
}

		public FixtureMatch(string owner, int round, string homeTeam, string awayTeam)
		{
			this.MatchOwner = owner;
			this.MatchRound = round;
			this.HomeTeamName = homeTeam;
			this.AwayTeamName = awayTeam;
		}

		public void SetMatchTeam(string homeTeam, string awayTeam){
			this.HomeTeamName = homeTeam;
			this.AwayTeamName = awayTeam;
}
		
		public void UpdateMatchResult(int homeScore, int awayScore){
			this.HomeScore = homeScore;
			this.AwayScore = awayScore;
}

		/// <summary>
		/// This finishes the match with the scores already accumulated, for example through
		/// AddScore, so calling it on a new match records a 0-0 draw.
		/// </summary>
		public void FinishMatch(){
			FinishMatch(this.HomeScore, this.AwayScore);
		}

		/// <summary>
		/// The scores are overwritten first, and then both tallies are derived from them, with the
		/// arguments swapped for the away side so that each team's own goals come first.
		/// </summary>
		public void FinishMatch(int homeScore, int awayScore) {
			this.UpdateMatchResult(homeScore, awayScore);
			this.isMatchPlayed = true;
			homeMatchData = getTeamMatchData(HomeScore, AwayScore);
			awayMatchData = getTeamMatchData(AwayScore, HomeScore);
}

		/// <summary>
		/// This leaves homeMatchData and awayMatchData unchanged, and only FinishMatch recomputes
		/// them.
		/// </summary>
		public void AddScore(bool isHomeScore) {
			if(isHomeScore) {
				this.HomeScore++;
			}
			else {
				this.AwayScore++;
			}	
}
		

		public bool IsDraw() {
			return this.HomeScore == this.AwayScore;
}

		/// <summary>
		/// For example, ownScore 2 and otherScore 1 give Play 1, Win 1, Draw 0, Lose 0, Goal 2 and
		/// Conceded 1, and the opponent's call with 1 and 2 gives Lose 1 instead.
		/// </summary>
		public TeamMatchData getTeamMatchData(int ownScore, int otherScore ){
			int play=1;
			int win = (ownScore> otherScore)? 1: 0 ;
			int lose = (ownScore< otherScore) ? 1 : 0 ;
			int draw = (ownScore== otherScore) ? 1 : 0 ;
			int goal = ownScore ;
			int conceded = otherScore;
			return new TeamMatchData( play, win , draw, lose, goal, conceded);

		}
	}
}
