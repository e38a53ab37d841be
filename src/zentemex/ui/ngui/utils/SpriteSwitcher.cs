using UnityEngine;

namespace zentemex.ui.ngui.utils
{
	/// <summary>
	/// Shows the one child whose name is given, and hides the others.
	/// </summary>
	public class SpriteSwitcher : MonoBehaviour
	{
		public void Activate(string spriteState)
		{
			foreach (Transform child in transform) {
				child.gameObject.SetActive(child.name == spriteState);
			}
		}
	}
}
