/*
 * Gives a target an ID and forwards correct and incorrect outcomes to the TapReaction on the same
 * GameObject, passing that ID as custom data. The reaction is looked up on first use and then
 * cached.
 */
using UnityEngine;

namespace SSBall
{
	[RequireComponent(typeof(TapReaction))]
	public class TapCommunicator : MonoBehaviour
	{
		#region Instance Properties

		TapReaction tapReaction;
		public TapReaction GetTapReaction
		{
			get
			{
				if (tapReaction == null)
				{
					tapReaction = GetComponent<TapReaction>();
				}
				return tapReaction;
			}
		}

		public int ID { get; private set; }

		#endregion

		#region Public Methods

		public void Init(int id)
		{
			ID = id;
		}

		public void Correct()
		{
			GetTapReaction.Correct(ID);
		}

		public void Incorrect()
		{
			GetTapReaction.Incorrect(ID);
		}
		#endregion

	}
}
