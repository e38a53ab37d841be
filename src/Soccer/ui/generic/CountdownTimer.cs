/*
 * Counts down as a tagged MEC coroutine on the RealtimeUpdate segment. Each frame it raises
 * onTimerUpdate with the remaining whole seconds, and it raises onTimerFinished once time runs
 * out. The parameterless pause, resume and stop calls act on the tag cached by the most recent
 * StartTimer, while the overloads target any tag.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;

namespace Soccer.ui.generic {
    public class CountdownTimer : MonoBehaviour {
        /// <summary>
        /// Holds the tag of the last StartTimer call; a second StartTimer with another tag
        /// overwrites it, leaving the first timer reachable only through the tag overloads.
        /// </summary>
        private string _tagCache;
        private IEnumerator<float> _cache;

        public delegate void OnTimerFinishedEvent();
        public delegate void OnTimerUpdateEvent(int seconds);

        public event OnTimerUpdateEvent onTimerUpdate;
        public event OnTimerFinishedEvent onTimerFinished;

        public void StartTimer(int remainingTime, string tag) {
            _tagCache = tag;
            Timing.RunCoroutine(StartCountdown(remainingTime), Segment.RealtimeUpdate, tag);
        }

        public void PauseTimer() {
            Timing.PauseCoroutines(_tagCache);
        }

        public void PauseTimer(string tag) {
            Timing.PauseCoroutines(tag);
        }

        public void ResumeTimer() {
            Timing.ResumeCoroutines(_tagCache);
        }

        public void ResumeTimer(string tag) {
            Timing.ResumeCoroutines(tag);
        }


        public void StopTimer() {
            Timing.KillCoroutines(_tagCache);
        }

        public void StopTimer(string tag) {
            Timing.KillCoroutines(tag);
        }

        private IEnumerator<float> StartCountdown(float seconds) {
            while (seconds > 0) {
                seconds -= Time.deltaTime;
                // Rounds up: from 3 seconds, a 0.016s frame leaves 2.984 and reports 3; the last
                // report, once seconds reaches zero or just below, is usually 0.
                TimerUpdate(Mathf.CeilToInt(seconds));
                yield return 0f;
            }
            TimerFinished();
        }


        public bool IsTimerUpdateContainsEvent() {
            return !(onTimerUpdate == null);
        }

        public void TimerUpdate(int second) {
            if (onTimerUpdate != null) {
                onTimerUpdate(second);
            }
        }

        public void TimerFinished() {
            if (onTimerFinished != null) {
                onTimerFinished();
            }
        }
    }
}
