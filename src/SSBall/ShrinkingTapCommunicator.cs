/*
 * Represents one shrinking-ring target. Init places it from StateShrinkingTap.PlayData, configures
 * the AutoResize with duration, scales and delay, and keeps the button disabled. StartShrinking
 * enables the button, registers onTap and starts the resize. It also passes sendCallbackEvent to
 * the resizer, so the owner's callback can come either from a tap or from the resizer. The owner
 * calls GetResult for a result that the ResizingTrigger computes from the resizer sprite, then
 * calls Correct or Incorrect to end the target.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

namespace SSBall
{
	[RequireComponent(typeof(ShrinkingTapReaction))]
	public class ShrinkingTapCommunicator : MonoBehaviour
    {
        [SerializeField] zentemex.ui.ngui.utils.SpriteSwitcher spriteSwitcher;
        [SerializeField] UIButton button;
        [SerializeField] AutoResize resizer;
        [SerializeField] UISprite _targetSprite;
        [SerializeField] ResizingTrigger _resizingTrigger;
        /// <summary>
        /// Init fetches this from the resizer and GetResult reads it, so GetResult needs Init to
        /// have run first.
        /// </summary>
        private UISprite _resizerSprite;
        private ControlDelegate<ShrinkingTapCommunicator> onControl;
		/// <summary>
		/// This is serialized rather than looked up, so GetTapComponent returns null unless it is
		/// assigned in the inspector.
		/// </summary>
		[SerializeField] private TapComponent tapComponent;
        [SerializeField] ParticleSystem idleParticle;
        [SerializeField] ParticleSystem hitParticle;
        [SerializeField] ParticleSystem missParticle;
        private ShrinkingTapReaction shrinkingTapReaction;
        private UILabel _label;
		//PUBLIC
		public TapComponent GetTapComponent
        {
            get
            {
				return tapComponent;
            }
        }
        
        public ShrinkingTapReaction GetShrinkingTapReaction
        {
            get
            {
                if (shrinkingTapReaction == null)
                {
                    shrinkingTapReaction = GetComponent<ShrinkingTapReaction>();
                }
                return shrinkingTapReaction;
            }
        }

        public UILabel GetLabel
        {
            get
            {
                if(_label == null)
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
        public bool isActive
        {
            get;
            private set;
        }

        public void Init(int id, StateShrinkingTap.PlayData playData)
        {
            gameObject.SetActive(true);
            ID = id;
            transform.localPosition = playData.position;
            // Taps are not listened for until StartShrinking, which enables the button and
            // registers onTap.
            button.isEnabled = false;
            _resizerSprite = resizer.GetComponent<UISprite>();
            resizer.ChangeData(playData.duration, playData.scaleFrom, playData.scaleTo, playData.delay);
            spriteSwitcher.Activate("Normal");
            isActive = true;
        }

        public void StartShrinking(ControlDelegate<ShrinkingTapCommunicator> callback)
        {
            onControl = callback;
            button.isEnabled = true;
            GetTapComponent.SetListener(ID, onTap);
            // The resizer gets the same callback path as a tap, so both arrive at the owner as the
            // same onControl(this) call.
            resizer.Resize(this.sendCallbackEvent);
            GetShrinkingTapReaction.Reset();
            idleParticle.Play();
        }

        public void StopShrinking()
        {
            button.isEnabled = false;
            resizer.Stop();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Correct()
        {
            GetShrinkingTapReaction.Correct(ID);
            isActive = false;
            idleParticle.Stop();
            hitParticle.Play();
            spriteSwitcher.Activate("Success");
        }
        public void Incorrect()
        {
            GetShrinkingTapReaction.Incorrect(ID);
            // Unlike SequenceTapCommunicator, Incorrect here also clears isActive, so later taps
            // on this target are ignored.
            isActive = false;
            idleParticle.Stop();
            missParticle.Play();
            spriteSwitcher.Activate("Failed");
        }

        public void StopResizer()
        {
        }

        void onTap(ITapResult tapResult)
        {
            if (!isActive)
            {
                return;
            }
            AudioManager.PlaySound(AudioManager.AudioName.SFX_ShrinkingTap);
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

        public ResizingTrigger.ResultType GetResult()
        {
            return _resizingTrigger.GetResult(_resizerSprite, 0.1f);
        }
    }
}
