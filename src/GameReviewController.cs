using com.kleberswf.lib.core;
using UnityEngine;

/// <summary>
/// The answers to "do you enjoy the game": rate it in the store, or tell the developers why not.
/// </summary>
public class GameReviewController : Singleton<GameReviewController>
{
	public string ratingPageUrl = "market://details?id=com.fentaza.footballsim";

	public void GoToRatingPage()
	{
		Application.OpenURL(ratingPageUrl);
	}

	public void TellUsWhy()
	{
		Fentaza.Utilities.UserSupport.SendSupportEmail();
	}
}
