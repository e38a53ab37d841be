using UnityEngine;

namespace Soccer.Localization
{
	/// <summary>
	/// Names the language that the toggle on the same object stands for.
	/// </summary>
	public class LanguageIdentifier : MonoBehaviour
	{
		public SoccerLocalizationController.Language language;
	}
}
