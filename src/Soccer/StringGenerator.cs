namespace Soccer
{
	public static class StringGenerator
	{
		/// <summary>
		/// The report text: its parts one after the other.
		/// </summary>
		public static string GenerateMatchReport(string[] parts)
		{
			return string.Concat(parts);
		}
	}
}
