using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// An AutoSlider shown as a size: the moved object's scale is one minus the value, so it shrinks
	/// from full size to nothing as the value runs from 0 to 1.
	/// </summary>
	public class AutoSizing : AutoSlider
	{
		protected override void SetValue(float value)
		{
			moveObject.transform.localScale = Vector3.one * (1f - value);
			base.SetValue(value);
		}
	}
}
