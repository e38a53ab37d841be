/*
 * Relays swipe and tap input from the two required components on this GameObject to static events
 * that any code can subscribe to. Awake stores the instance, and Start fetches both components and
 * hands them onSwipe and onTap. Those methods forward each payload through the Swipe or Tap helper
 * to its static event. The helpers' static SetActive and IsActive reach the components through
 * Instance, so they depend on Awake having run first.
 */
using UnityEngine;

namespace SSBall
{
	[RequireComponent(typeof(ControlSwipeComponent), typeof(ControlTapComponent))]
	public class ControlService : MonoBehaviour
	{

		#region Private Properties
		static ControlService _instance;

		[SerializeField]
		ControlSwipeComponent swipeControl;

		Swipe swipe = new Swipe();

		[SerializeField]
		ControlTapComponent tapControl;

		[SerializeField]
		Tap tap = new Tap();
		#endregion

		#region Public Properties

		public static ControlService Instance
		{
			get
			{
				return _instance;
			}
		}
		#endregion

		#region Unity System Methods
		void Awake()
		{
			_instance = this;
		}
		#endregion


		#region Private Methods

		void onSwipe(SwipeType result)
		{
			swipe.SendCallbackEvent(result);
		}

		void onTap(ITapResult result)
		{
			tap.SendCallbackEvent(result);
		}

		void Start()
		{
			loadControlComponent();
			initListener();
		}

		void initListener()
		{
			swipeControl.SetListener(onSwipe);
			tapControl.SetListener(onTap);
		}

		void loadControlComponent()
		{
			// Overwrites any inspector-assigned references with the components found here;
			// RequireComponent makes both present.
			swipeControl = GetComponent<ControlSwipeComponent>();
			tapControl = GetComponent<ControlTapComponent>();
		}
		#endregion

		#region Entity
		public enum ServiceType
		{
			SWIPE,
			TAP,
		}

		public class Swipe
		{
			public static event ControlDelegate<SwipeType> onSwipeHandler;

			public void SendCallbackEvent(SwipeType t)
			{
				if (onSwipeHandler != null)
				{
					onSwipeHandler.Invoke(t);
				}
			}

			public static void SetActive(bool isActive)
			{
				Instance.swipeControl.SetActive(isActive);
			}

			public static bool IsActive()
			{
				return Instance.swipeControl.IsActive;
			}
		}

		public class Tap
		{
			public static event ControlDelegate<ITapResult> onTapHandler;

			public void SendCallbackEvent(ITapResult t)
			{
				if (onTapHandler != null)
				{
					onTapHandler.Invoke(t);
				}
			}

			public static void SetActive(bool isActive)
			{
				Instance.tapControl.SetActive(isActive);
			}

			public static bool IsActive()
			{
				return Instance.tapControl.IsActive;
			}
		}
		#endregion
	}
}
