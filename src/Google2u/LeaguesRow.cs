/*
 * Plain data row for one league that holds its level, team and week counts, its images, and the
 * degradation and promotion leagues as plain strings.
 */
namespace Google2u
{
	public class LeaguesRow
	{
		public string ID { get; set; }
		public string Name { get; set; }
		public int Level { get; set; }
		public int TotalTeam { get; set; }
		public int TotalWeek { get; set; }
		public string ImageName { get; set; }
        public string sponsorImage { get; set; }
		public string DegradationLeague { get; set; }
		public string PromotionLeague { get; set; }
	}
}
