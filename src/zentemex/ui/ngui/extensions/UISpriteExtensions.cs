namespace zentemex.ui.ngui.extensions
{
	public static class UISpriteExtensions
	{
		/// <summary>
		/// Shows the named sprite of the atlas.
		/// </summary>
		public static void SetSprite(this UISprite sprite, string spriteName, UIAtlas atlas)
		{
			sprite.atlas = atlas;
			sprite.spriteName = spriteName;
		}
	}
}
