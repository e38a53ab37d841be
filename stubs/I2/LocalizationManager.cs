// Stand-in for I2 Localization (I2.Loc): no translation tables ship, so a term comes back as itself,
// in whatever language is current.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";
        public static bool IsRight2Left { get { return false; } }

        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            return Term;
        }
    }
}
