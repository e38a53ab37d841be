namespace Soccer.Localization
{
	/// <summary>
	/// Looks up the game's texts in the localization tables, where each term stands under its
	/// category, as "Category/term".
	/// </summary>
	public static class LocalizationManager
	{
		public static string GetLocalized(string term, string category)
		{
			return I2.Loc.LocalizationManager.GetTermTranslation(category + "/" + term);
		}
	}
}
