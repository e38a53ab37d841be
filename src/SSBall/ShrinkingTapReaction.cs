using UnityEngine;

namespace SSBall
{
    /// <summary>
    /// Reaction hooks that ShrinkingTapCommunicator calls with the target ID.
    /// </summary>
    public class ShrinkingTapReaction : MonoBehaviour
    {
        //PUBLIC 
        public void Success(object customData = null)
        {
           

        }

        public void Incorrect(object customData = null)
        {
            
        }

        public void Correct(object customData = null)
        {
           
        }

        public void Reset()
        {
        }
    }
}
