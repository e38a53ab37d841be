/*
 * Plain data row for one cup that holds its id, image, name, level, five numbered league integers,
 * totals, a starting week and a list of participant integers, all as public auto-properties.
 */
using System.Collections.Generic;
namespace Google2u
{
	public class CupsRow
	{
		public string ID { get; set; }
		public string ImageName { get; set; }
		public string Name { get; set; }
		public int Level { get; set; }
		public int League1Team { get; set; }
		public int League2Team { get; set; }
		public int League3Team { get; set; }
		public int League4Team { get; set; }
		public int League5Team { get; set; }
		public int Total { get; set; }
		public int TotalWeek { get; set; }
		public int StartingWeek { get; set; }
		/// <summary>
		/// This stays null unless whoever fills the row assigns a list.
		/// </summary>
		public List<int> Participants { get; set; }
	}
}
