/*
 * Reports a mouse release on this object to whoever registered through SetListener, passing itself
 * so the listener can read the stored ID.
 */
using UnityEngine;

namespace SSBall
{
    public class ReleaseComponent : MonoBehaviour
    {
        #region API

        public void SetListener(int id, ControlDelegate<ReleaseComponent> callback)
        {
            this.ID = id;
            this.onControl = callback;
        }
        #endregion


        #region Private Function
        /// <summary>
        /// Unity calls this when the mouse button is released after a press on this object's
        /// collider; before SetListener runs, nothing is sent.
        /// </summary>
        void OnMouseUp()
        {
            sendCallbackEvent();
        }

        void sendCallbackEvent()
        {
            if (onControl != null)
            {
                onControl(this);
            }
        }
        #endregion


        public int ID { get; private set; }

        private ControlDelegate<ReleaseComponent> onControl;
    }
}
