/*
 * Represents one numbered button in the sequence-tap game. StateSequenceTap calls Init to show it
 * at a position, register a callback, label it with ID+1 and reset its look. A tap from the
 * TapComponent passes through onTap, which drops it unless the button is active and forwards only
 * TAP types to the callback. The state then calls Correct, Incorrect or Disable, and each of these
 * turns the button off; Correct and Incorrect also switch the sprite and effects and clear the
 * label.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

namespace SSBall
{
    [RequireComponent(typeof(TapComponent))]
    [RequireComponent(typeof(SequenceTapReaction))]
    public class SequenceTapCommunicator : MonoBehaviour
    {
        private ControlDelegate<SequenceTapCommunicator> onControl;
        private TapComponent tapComponent;
        private SequenceTapReaction sequenceTapReaction;
        /// <summary>
        /// GetLabel fills this lazily with the first UILabel found on this object or its children.
        /// </summary>
        private UILabel _label;
        [SerializeField] UIButton button;
        [SerializeField] ParticleSystem idleParticle;
        [SerializeField] ParticleSystem hitParticle;
        [SerializeField] ParticleSystem missParticle;
        [SerializeField] zentemex.ui.ngui.utils.SpriteSwitcher spriteSwitcher;
        //PUBLIC
        public TapComponent GetTapComponent
        {
            get
            {
                if (tapComponent == null)
                {
                    tapComponent = GetComponent<TapComponent>();
                }
                return tapComponent;
            }
        }

        public SequenceTapReaction GetSequenceTapReaction
        {
            get
            {
                if (sequenceTapReaction == null)
                {
                    sequenceTapReaction = GetComponent<SequenceTapReaction>();
                }
                return sequenceTapReaction;
            }
        }

        public UILabel GetLabel
        {
            get
            {
                if (_label == null)
                {
                    _label = GetComponentInChildren<UILabel>();
                }
                return _label;
            }
        }

        public int ID
        {
            get;
            private set;
        }
        /// <summary>
        /// Init sets this to true, and Correct or Disable clear it; while it is false, onTap drops
        /// taps. Incorrect leaves it unchanged but still disables the button.
        /// </summary>
        public bool isActive
        {
            get;
            private set;
        }

        public void Init(int id, ControlDelegate<SequenceTapCommunicator> callback, Vector3 position)
        {
            gameObject.SetActive(true);
            button.isEnabled = true;
            ID = id;
            onControl = callback;
            // IDs are zero-based, so the button with ID 0 shows the label 1.
            GetLabel.text = (ID+1).ToString();
            // Taps reach this object only through onTap, which checks isActive before calling the
            // stored callback.
            GetTapComponent.SetListener(ID, onTap);
            GetSequenceTapReaction.Reset();
            
            transform.localPosition = position;
            idleParticle.Play();
            GetLabel.color = new Color(1f, 0.97f, 0f, 1f);
            spriteSwitcher.Activate("Normal");
            isActive = true;
        }


        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Correct()
        {
            GetSequenceTapReaction.Correct(ID);
            // Clearing isActive keeps a second tap on this button from reaching the state after
            // the first tap has been counted.
            isActive = false;
            button.isEnabled = false;
            idleParticle.Stop();
            spriteSwitcher.Activate("Success");
            GetLabel.color = new Color(1f, 0.6f, 0f, 1f);
            hitParticle.Play();
            AudioManager.PlaySound(AudioManager.AudioName.SFX_SequenceSuccess);
            GetLabel.text = string.Empty;
        }
        public void Incorrect()
        {
            GetSequenceTapReaction.Incorrect(ID);
            idleParticle.Stop();
            missParticle.Play();
            spriteSwitcher.Activate("Failed");
            button.isEnabled = false;
            AudioManager.PlaySound(AudioManager.AudioName.SFX_SequenceFail);
            GetLabel.text = string.Empty;
        }

        public void Disable()
        {
            isActive = false;
            button.isEnabled = false;

        }

        void onTap(ITapResult tapResult)
        {
            if (!isActive)
            {
                return;
            }
            // The sequence tap sound plays for any tap type while the button is active, but only a
            // TAP reaches the callback.
            AudioManager.PlaySequenceTap();
            if (tapResult.GetTapType == TapType.TAP)
            {
                sendCallbackEvent();
            }
        }

        void sendCallbackEvent()
        {
            if (onControl != null)
            {
                onControl(this);
            }
        }
    }
}
