/*
 * Carries the outcome a state control reports: the kind of control that produced it, a result kind
 * and an optional payload. The parameterless constructor gives a FAILED result with control type
 * NULL and no payload.
 */
namespace SSBall
{
	public class ControlResult
	{
		#region Public Properties

		public ControlType TypeOfControl { get; private set; }
		public ControlResultType Result { get; private set; }
		public object ReasonOrData { get; private set; }

		#endregion

		#region Constructor

		public ControlResult()
		{
			TypeOfControl = ControlType.NULL;
			Result = ControlResultType.FAILED;
		}

		public ControlResult(ControlType controlType, ControlResultType result, object data = null)
		{
			TypeOfControl = controlType;
			Result = result;
			ReasonOrData = data;
		}
		#endregion

		#region Entity

		public enum ControlResultType
		{
			WRONG,
			NEXT_STEP,
			FAILED,
			SUCCESS
		}

		#endregion
	}
}
