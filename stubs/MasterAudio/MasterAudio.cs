// Stand-in for Master Audio (DarkTonic.MasterAudio): no sound is made; each sound group that plays
// is logged and kept as playing until stopped, buses keep their volume and mute state, and a bus
// fade reaches its volume over game time, then calls its callback.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class SoundGroupVariation
    {
        public string GroupName { get; internal set; }
        public bool IsPlaying { get; internal set; }
        public float Pitch { get; internal set; } = 1f;

        public void Stop() { IsPlaying = false; }
    }

    public class PlaySoundResult
    {
        public SoundGroupVariation ActingVariation { get; internal set; }
    }

    public static class MasterAudio
    {
        private static readonly Dictionary<string, float> pitches = new Dictionary<string, float>();
        private static readonly Dictionary<string, float> busVolumes = new Dictionary<string, float>();
        private static readonly HashSet<string> mutedBuses = new HashSet<string>();

        public static PlaySoundResult PlaySound(string sType)
        {
            float pitch;
            pitches.TryGetValue(sType, out pitch);
            Debug.Log("Sound: " + sType);
            return new PlaySoundResult
            {
                ActingVariation = new SoundGroupVariation { GroupName = sType, IsPlaying = true, Pitch = pitch == 0f ? 1f : pitch },
            };
        }

        public static void ChangeVariationPitch(string sType, float pitch) { pitches[sType] = pitch; }

        public static float GetBusVolume(string busName)
        {
            float volume;
            return busVolumes.TryGetValue(busName, out volume) ? volume : 1f;
        }

        public static bool IsBusMuted(string busName) { return mutedBuses.Contains(busName); }

        public static void MuteBus(string busName) { mutedBuses.Add(busName); }

        public static void UnmuteBus(string busName) { mutedBuses.Remove(busName); }

        public static void FadeBusToVolume(string busName, float newVolume, float fadeTime, Action completionCallback = null)
        {
            float from = GetBusVolume(busName);
            if (fadeTime <= 0f)
            {
                busVolumes[busName] = newVolume;
                completionCallback?.Invoke();
                return;
            }
            DOTween.To(() => from, v => busVolumes[busName] = v, newVolume, fadeTime)
                .OnComplete(() => completionCallback?.Invoke());
        }
    }
}
