using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// Moves a slider's value at a speed (in bar lengths per second), back and forth when it
	/// bounces, else up to the end where it stays until moved back. The trigger area spans areaPercentage of the bar
	/// from areaPosition; IsTrigger tells whether the value is inside it.
	/// </summary>
	public class AutoSlider : MonoBehaviour
	{
		[SerializeField]
		protected UISlider moveObject;

		protected float speed;
		protected float areaPercentage;
		protected float areaPosition;
		protected bool isBouncing;
		protected bool isMoving;
		private int _direction = 1;

		public UISlider GetMoveObject
		{
			get { return moveObject; }
		}

		public bool IsTrigger
		{
			get { return moveObject.value >= areaPosition && moveObject.value <= Mathf.Min(1f, areaPosition + areaPercentage); }
		}

		public void Init(float startValue, float speed, float areaPercentage, float areaPosition, bool isBouncing)
		{
			this.isBouncing = isBouncing;
			ChangeData(speed, areaPercentage, areaPosition);
			RepositionMoveObject(startValue);
		}

		public void Init(float speed, float areaPercentage, float areaPosition, bool isBouncing)
		{
			Init(0f, speed, areaPercentage, areaPosition, isBouncing);
		}

		public void ChangeData(float speed, float areaPercentage, float areaPosition)
		{
			this.speed = speed;
			this.areaPercentage = areaPercentage;
			this.areaPosition = areaPosition;
		}

		public void StartMove()
		{
			isMoving = true;
		}

		public void StopMove()
		{
			isMoving = false;
		}

		public void RepositionMoveObject(float value)
		{
			_direction = 1;
			SetValue(value);
		}

		protected virtual void SetValue(float value)
		{
			moveObject.value = value;
		}

		void Update()
		{
			if (!isMoving) {
				return;
			}
			float value = moveObject.value + _direction * speed * Time.deltaTime;
			if (value >= 1f && isBouncing) {
				value = 2f - value;
				_direction = -1;
			} else if (value <= 0f && isBouncing) {
				value = -value;
				_direction = 1;
			} else if (value >= 1f) {
				value = 1f;
			}
			SetValue(value);
		}
	}
}
