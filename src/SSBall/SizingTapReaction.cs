/*
 * Reaction hooks StateSizingTap calls on success and on each miss; all three bodies are empty.
 */
using UnityEngine;

namespace SSBall
{
	public class SizingTapReaction : MonoBehaviour
	{
		public void Correct(object customData = null)
		{
		}

		public void Incorrect(object customData = null)
		{
		}

		public void Reset()
		{

		}
	}
}
