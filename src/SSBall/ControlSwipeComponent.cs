/*
 * Sends a swipe-up event to the base component's listener each frame the S key goes down.
 */
using UnityEngine;

namespace SSBall
{
    public class ControlSwipeComponent : BaseControlComponent<SwipeType>
    {
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                SendCallbackEvent(SwipeType.UP);
            }
        }
    }
}
