/*
 * Base for input components that push a payload of type T to one listener: a subclass calls
 * SendCallbackEvent, which forwards the payload to the callback last given to SetListener.
 * SetActive keeps an on/off flag and runs the activation or deactivation hook only when that flag
 * changes.
 */
using UnityEngine;

namespace SSBall
{
    public class BaseControlComponent<T> : MonoBehaviour, IControlComponentHandler, IControlComponentService<T>
    {
        #region Instance Properties

        ControlDelegate<T> onControl;

        bool _isActive;

        #endregion

        public void SetActive(bool isActive)
        {
            // A repeated call with the current value returns here, so neither hook runs twice in a
            // row.
            if (_isActive == isActive)
            {
                return;
            }

            _isActive = isActive;

            if (_isActive)
            {
                ActivatedControl();
            }
            else
            {
                DeactivatedControl();
            }
        }

        public void SetListener(ControlDelegate<T> callback)
        {
            onControl = callback;
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
        }

        public virtual void ActivatedControl() { }

        public virtual void DeactivatedControl() { }

        protected void SendCallbackEvent(T data)
        {
            if (onControl != null)
            {
                onControl.Invoke(data);
            }
        }
    }
}
