using com.kleberswf.lib.core;
using Soccer.Tournament;

namespace Soccer.utils
{
	/// <summary>
	/// The sprites that stand for teams and leagues.
	/// </summary>
	public static class SoccerUiUtils
	{
		public static void SetTeamSprite(UISprite sprite, Team team)
		{
			sprite.atlas = Singleton<AtlasManager>.Instance.dictionary["ItemAtlas"];
			sprite.spriteName = "team/" + team.TeamImageId;
		}

		/// <summary>
		/// League names become sprite keys with underscores for spaces, e.g. "frame/Division_C".
		/// </summary>
		public static void SetLeagueFrame(UISprite sprite, string leagueName)
		{
			sprite.atlas = Singleton<AtlasManager>.Instance.dictionary["ItemAtlas"];
			sprite.spriteName = "frame/" + leagueName.Replace(" ", "_");
		}
	}
}
