using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// The target size of a shrinking object: its own scale. A size within the tolerance of it is a
	/// hit.
	/// </summary>
	public class ResizingTrigger : MonoBehaviour
	{
		public enum ResultType
		{
			HIT,
			MISS,
		}

		public ResultType GetResult(UISprite resizer, float tolerance)
		{
			return Mathf.Abs(resizer.transform.localScale.x - transform.localScale.x) <= tolerance ? ResultType.HIT : ResultType.MISS;
		}
	}
}
