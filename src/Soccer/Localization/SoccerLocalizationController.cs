using RenlaBex;
using UnityEngine;

namespace Soccer.Localization
{
	/// <summary>
	/// The game's language, kept across scenes by the object of the first scene. The language is
	/// saved whenever it is set.
	/// </summary>
	public class SoccerLocalizationController : MonoBehaviour
	{
		/// <summary>
		/// The StringValue is the language's name in the localization tables.
		/// </summary>
		public enum Language
		{
			[StringValue("English")]
			English,
			[StringValue("Indonesian")]
			Indonesian,
		}

		public enum LocalizationCategory
		{
			ItemDescription,
		}

		public static SoccerLocalizationController instance { get; private set; }

		public bool isLocalizationEnabled;

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public static string GetCurrentLanguageName()
		{
			return I2.Loc.LocalizationManager.CurrentLanguage;
		}

		/// <summary>
		/// The flag sprite of the language, e.g. "flag/Indonesian".
		/// </summary>
		public string GetSpriteName(Language language)
		{
			return "flag/" + language;
		}

		public static Language GetCurrentLanguageEnum()
		{
			return GetLanguageEnum(I2.Loc.LocalizationManager.CurrentLanguage);
		}

		/// <summary>
		/// The language whose StringValue is the given name.
		/// </summary>
		public static Language GetLanguageEnum(string languageName)
		{
			return (Language)StringEnum.Parse(typeof(Language), languageName);
		}

		public static void SetLanguage(Language language)
		{
			I2.Loc.LocalizationManager.CurrentLanguage = StringEnum.GetStringValue(language);
			SaveManager.LocalizationLanguage = language;
		}
	}
}
