/*
 * Receives correct and incorrect outcomes with optional custom data, such as a TapCommunicator's
 * ID; both bodies are empty.
 */
using UnityEngine;

namespace SSBall
{
	public class TapReaction : MonoBehaviour
	{
		public void Correct(object customData = null)
		{
		}

		public void Incorrect(object customData = null)
		{
		}
	}
}
