/*
 * Toggles the NGUI button state for a sequence button. Reset returns it to Normal and enabled,
 * Correct forces Disabled and turns it off, and Incorrect changes nothing.
 */
using UnityEngine;

namespace SSBall
{
    public class SequenceTapReaction : MonoBehaviour
    {
        public UIButton button;
        //PUBLIC 
        public Color defaultColor = Color.white;
        public Color correctColor = Color.green;
        
        public UIButton GetButton
        {
            get
            {
                // Falls back to a UIButton on this GameObject when none is assigned in the
                // inspector.
                if (button == null)
                {
                    button = GetComponent<UIButton>();
                }
                return button;
            }
        }

        public void Correct(object customData = null)
        {
            GetButton.SetState(UIButtonColor.State.Disabled, true);
            GetButton.isEnabled = false;

        }

        public void Incorrect(object customData = null)
        {
           
        }

        public void Reset()
        {
            GetButton.SetState(UIButtonColor.State.Normal, true);
            GetButton.isEnabled = true;
        }
    }
}
