// Stand-in for I2 Localization (I2.Loc): the game's terms and their texts by language come from the
// resource "I2Languages" (src/Resources/I2Languages.json: term -> language -> text), as the
// plug-in's language source holds them. A term it does not hold comes back as itself.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";
        public static bool IsRight2Left { get { return false; } }

        private static Dictionary<string, Dictionary<string, string>> terms;

        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            if (terms == null)
            {
                UnityEngine.TextAsset source = UnityEngine.Resources.Load<UnityEngine.TextAsset>("I2Languages");
                terms = source != null ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(source.text) : new Dictionary<string, Dictionary<string, string>>();
            }
            return terms.TryGetValue(Term, out Dictionary<string, string> texts) && texts.TryGetValue(CurrentLanguage, out string text) ? text : Term;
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
