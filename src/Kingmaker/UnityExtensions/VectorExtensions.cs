using UnityEngine;

namespace Kingmaker.UnityExtensions
{
	public static class VectorExtensions
	{
		/// <summary>
		/// The vector with another x.
		/// </summary>
		public static Vector3 WithX(this Vector3 vector, float x)
		{
			return new Vector3(x, vector.y, vector.z);
		}

		/// <summary>
		/// The vector with another y.
		/// </summary>
		public static Vector3 WithY(this Vector3 vector, float y)
		{
			return new Vector3(vector.x, y, vector.z);
		}
	}
}
