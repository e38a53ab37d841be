/*
 * Team holds a team's identity, its ratings and its running totals. The identity and ratings are
 * copied from a TeamsRow or from another Team. SetBasicStat copies the identity and ratings,
 * SetTeamData also sets the league, and ResetData zeroes the totals and makes the team eligible
 * again. Match results come in through UpdateTeamStats, which adds a TeamMatchData produced by
 * FixtureMatch, and GetTeamPoint and GetTeamGoalDifference derive values from the totals.
 */
using UnityEngine;
using Google2u;

namespace Soccer.Tournament{
	public class Team  {	
		public string TeamId;
		public string TeamImageId;
		public string Abbreviation;
		public string TeamShortName;
		public string TeamName; 
		public string TeamLeague; 
		
		public int TotalPlay;
		public int TotalWin;
		public int TotalDraw;
		public int TotalLose;
		public int TotalGoal;
		public int TotalConceded;

		/// <summary>
		/// These defaults last only until SetBasicStat overwrites them.
		/// </summary>
		public int TeamStrength = 10;
		public int TeamSkill = 10;
		public int TeamSpeed = 10;
		public int TeamRating = 10;
	    public int MinRatingOffer = 20;
	  
	    public bool IsAvailable;
	    public string JerseyName;
		public bool isEligibleForPlay =true;
	  
		/// <summary>
		/// This sets only a fixed default TeamName, so the ids, the league and the other strings
		/// stay null.
		/// </summary>
		public Team(){
			this.TeamName = "Bali United";
			ResetData();
	}
		/// <summary>
		/// This starts from the row's data with zero totals, and TeamLeague comes from the row's
		/// StartingLeague.
		/// </summary>
		public Team(TeamsRow teamInfo){
			#region Default Struct Data  
			SetTeamData(teamInfo);
			ResetData(); 
			#endregion
	}
		#region get Team Information 
		public void SetTeamData(TeamsRow teamInfo){
			SetTeamLeague(teamInfo.StartingLeague);
			SetBasicStat(teamInfo);
}
		/// <summary>
		/// This copies identity and ratings from another Team but keeps this team's league, totals
		/// and eligibility.
		/// </summary>
		public void UpdateTeamData(Team teamInfo){
			SetBasicStat(teamInfo);
}
		public void SetBasicStat(Team targetTeamData){
			this.TeamId = targetTeamData.TeamId; 
			this.TeamImageId= targetTeamData.TeamImageId;
			this.TeamName = targetTeamData.TeamName;
			this.TeamShortName = targetTeamData.TeamShortName;
			this.Abbreviation = targetTeamData.Abbreviation;
			this.TeamStrength= targetTeamData.TeamStrength;
			this.TeamSkill= targetTeamData.TeamSkill;
			this.TeamSpeed= targetTeamData.TeamSpeed;
			this.TeamRating= targetTeamData.TeamRating;
			this.IsAvailable= targetTeamData.IsAvailable;
			this.JerseyName= targetTeamData.JerseyName;
			this.MinRatingOffer = targetTeamData.MinRatingOffer ;
	}
		/// <summary>
		/// The float Rating is truncated to int, and TotalStat and ReferenceClub are left out.
		/// </summary>
		public void SetBasicStat(TeamsRow targetTeamData){
			this.TeamId = targetTeamData.id; 
			this.TeamImageId= targetTeamData.ImageName;
			this.TeamName = targetTeamData.Name;
			this.TeamShortName = targetTeamData.ShortName;
			this.Abbreviation=targetTeamData.Abbreviation;
			this.TeamStrength= targetTeamData.Strength;
			this.TeamSkill= targetTeamData.Skill;
			this.TeamSpeed= targetTeamData.Speed;
			this.TeamRating= (int)targetTeamData.Rating;
			this.IsAvailable= targetTeamData.IsAvailable;
			this.JerseyName= targetTeamData.JerseyName;
			this.MinRatingOffer = targetTeamData.MinRatingOffer;
	}
		
		public  void SetTeamLeague(string leagueName){
			this.TeamLeague = leagueName;
}
		#endregion
		
		#region Team Internal Data
		public void ResetData(){
			this.TotalPlay =0;
			this.TotalWin =0;
			this.TotalDraw =0;
			this.TotalLose=0;
			this.TotalGoal =0;
			this.TotalConceded = 0;
			this.isEligibleForPlay = true;
	}
		
		/// <summary>
		/// The result can be negative, so 5 scored and 8 conceded give -3.
		/// </summary>
		public int GetTeamGoalDifference(){
			return this.TotalGoal - this.TotalConceded;
}
		/// <summary>
		/// A win is worth three points, a draw one and a loss none, so 4 wins and 2 draws give 14.
		/// </summary>
		public int GetTeamPoint(){
			return (this.TotalWin * 3 + this.TotalDraw*1) ;
}
		
		/// <summary>
		/// The values are added rather than replaced, so applying the same match twice counts it
		/// twice.
		/// </summary>
		public void UpdateTeamStats(TeamMatchData matchData){
			this.TotalPlay += matchData.Play;
			this.TotalWin +=matchData.Win;
			this.TotalDraw +=matchData.Draw;
			this.TotalLose +=matchData.Lose;
			this.TotalGoal +=matchData.Goal;
			this.TotalConceded +=matchData.Conceded;
}
		
		/// <summary>
		/// ResetData sets this flag back to true.
		/// </summary>
		public void UpdateTeamStatus(bool status){
			this.isEligibleForPlay = status;
}
 		#endregion
		
		
		 
	}
}
