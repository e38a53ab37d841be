/*
 * Drives the feedback for the single rapid-tap target. Init stores the ID and starts the idle
 * particles. Each Tap plays the hit particles and two tap sounds. Correct and Incorrect forward
 * the ID to the sibling RapidTapReaction and stop the idle effect, and only Correct also plays the
 * completion particles.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

namespace SSBall
{
    /// <summary>
    /// RequireComponent makes Unity add a RapidTapReaction to the same GameObject, so the lazy
    /// GetComponent lookup below finds one.
    /// </summary>
    [RequireComponent(typeof(RapidTapReaction))]
    public class RapidTapCommunicator : MonoBehaviour
    {
        private RapidTapReaction rapidTapReaction;
        [SerializeField] ParticleSystem idleParticle;
        [SerializeField] ParticleSystem hitParticle;
        [SerializeField] ParticleSystem completeParticle;
        //PUBLIC
        public RapidTapReaction GetRapidTapReaction
        {
            get
            {
                if (rapidTapReaction == null)
                {
                    rapidTapReaction = GetComponent<RapidTapReaction>();
                }
                return rapidTapReaction;
            }
        }

        public int ID
        {
            get;
            private set;
        }

        public void Init(int id)
        {
            ID = id;
            idleParticle.Play();
        }

        public void Correct()
        {
            GetRapidTapReaction.Correct(ID);
            idleParticle.Stop();
            completeParticle.Play();
        }
        public void Tap()
        {
            hitParticle.Play();
            AudioManager.PlaySound(AudioManager.AudioName.SFX_QTE_RapidTap);
            AudioManager.PlaySound(AudioManager.AudioName.SFX_QTE_RapidTapPitch);
        }
        public void Incorrect()
        {
            GetRapidTapReaction.Incorrect(ID);
            idleParticle.Stop();
        }
    }
}
