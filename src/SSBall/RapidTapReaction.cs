/*
 * Holds the Correct and Incorrect hooks that RapidTapCommunicator calls with its ID; both accept
 * an optional object.
 */
using UnityEngine;

namespace SSBall
{
    public class RapidTapReaction : MonoBehaviour
    {
        //PUBLIC 
        public void Correct(object customData = null)
        {
           
        }

        public void Incorrect(object customData = null)
        {
           
        }
    }
}
