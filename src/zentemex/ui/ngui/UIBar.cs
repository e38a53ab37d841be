using UnityEngine;

namespace zentemex.ui.ngui
{
	/// <summary>
	/// A bar that fills its foreground sprite.
	/// </summary>
	public class UIBar : MonoBehaviour
	{
		[SerializeField]
		private UISprite _foreground;

		public float fillAmount
		{
			get { return _foreground.fillAmount; }
			set { _foreground.fillAmount = value; }
		}
	}
}
