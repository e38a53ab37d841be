using UnityEngine;

namespace Soccer.Localization
{
	/// <summary>
	/// The game's language settings, kept across scenes by the object of the first scene.
	/// </summary>
	public class SoccerLocalizationController : MonoBehaviour
	{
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
	}
}
