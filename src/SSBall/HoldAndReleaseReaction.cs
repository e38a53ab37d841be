using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// Reaction hooks that StateHoldAndRelease calls when a release hits or misses the area.
	/// </summary>
	public class HoldAndReleaseReaction : MonoBehaviour
	{
		public void Correct()
		{
		}

		public void Incorrect()
		{
		}
	}
}
