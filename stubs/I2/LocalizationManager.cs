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

namespace I2.Loc
{
    /// <summary>Stand-in for I2's parameters of a localized text: the values it fills in, by name.</summary>
    public class LocalizationParamsManager : UnityEngine.MonoBehaviour
    {
        private readonly System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();

        public string GetParameterValue(string name) { return parameters.TryGetValue(name, out string value) ? value : null; }

        public void SetParameterValue(string name, string value, bool localize = true) { parameters[name] = value; }
    }
}
