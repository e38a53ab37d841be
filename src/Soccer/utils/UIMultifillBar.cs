using UnityEngine;

namespace Soccer.utils
{
	/// <summary>
	/// A bar made of several sprites, such as a row of stars, filled one after the other.
	/// </summary>
	public class UIMultifillBar : MonoBehaviour
	{
		[SerializeField]
		private UISprite[] _fills = new UISprite[0];

		private float _fillAmount;

		public float fillAmount
		{
			get { return _fillAmount; }
			set
			{
				_fillAmount = value;
				for (int i = 0; i < _fills.Length; i++) {
					_fills[i].fillAmount = Mathf.Clamp01(value * _fills.Length - i);
				}
			}
		}
	}
}
