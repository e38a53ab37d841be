/*
 * Plain data row for one team, and Team.SetBasicStat(TeamsRow) copies most of its fields into a
 * Team.
 */
namespace Google2u
{
	public class TeamsRow
	{
		public string id { get; set; }
		public string ImageName { get; set; }
		public string Abbreviation { get; set; }
		public string ShortName { get; set; }
		public string Name { get; set; }
		public string StartingLeague { get; set; }
		public int Strength { get; set; }
		public int Speed { get; set; }
		public int Skill { get; set; }
		/// <summary>
		/// Team.SetBasicStat copies neither this field nor ReferenceClub.
		/// </summary>
		public int TotalStat { get; set; }
		/// <summary>
		/// Team casts this value to int and drops the fraction, so 7.9 becomes 7.
		/// </summary>
		public float Rating { get; set; }
		public bool IsAvailable { get; set; }
		public string JerseyName { get; set; }
		public int MinRatingOffer { get; set; }
        public string ReferenceClub { get; set; }
	}
}
