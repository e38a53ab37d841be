using System;
using com.kleberswf.lib.core;
using DarkTonic.MasterAudio;

/// <summary>
/// Plays the game's sounds through Master Audio: each AudioName is a sound group of that name and
/// each AudioGroupName a bus. Music and effects are muted as the settings say.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	public enum AudioName
	{
		BGM_MainMenu,
		BGM_MainMenu2,
		BGM_MainMenu3,
		BGM_Match00,
		SFX_MatchStart,
		SFX_MatchEnd,
		SFX_CountingPoint,
		SFX_QTE_RapidTap,
		SFX_QTE_RapidTapBack,
		SFX_QTE_RapidTapPitch,
		SFX_SequenceTap,
		SFX_SequenceSuccess,
		SFX_SequenceFail,
		SFX_ShrinkingTap,
		SFX_ShrinkingSuccess,
		SFX_ShrinkingFail,
		SFX_TrainingStr,
		Whistle,
		WinGame,
	}

	public enum AudioGroupName
	{
		BGM_MENU,
		BGM_MATCH,
		BGM_TRAINING,
		SFX,
	}

	/// <summary>
	/// Each tap of a sequence plays a step higher than the one before.
	/// </summary>
	public const float SequenceTapPitchStep = 0.1f;

	private static int _sequenceTapCount;

	public static PlaySoundResult PlaySound(AudioName audioName)
	{
		return MasterAudio.PlaySound(audioName.ToString());
	}

	public static void StopSound(PlaySoundResult sound)
	{
		if (sound != null && sound.ActingVariation != null) {
			sound.ActingVariation.Stop();
		}
	}

	public static void ChangePitch(AudioName audioName, float pitch)
	{
		MasterAudio.ChangeVariationPitch(audioName.ToString(), pitch);
	}

	public static void PlaySequenceTap()
	{
		ChangePitch(AudioName.SFX_SequenceTap, 1f + SequenceTapPitchStep * _sequenceTapCount);
		_sequenceTapCount++;
		PlaySound(AudioName.SFX_SequenceTap);
	}

	public static void ResetSequenceTap()
	{
		_sequenceTapCount = 0;
	}

	/// <summary>
	/// Applies the saved music and sound settings.
	/// </summary>
	public void Load()
	{
		MuteBgm(!SaveManager.musicState);
		MuteSfx(!SaveManager.sfxState);
	}

	public void SetVolume(AudioGroupName group, float volume, float time, Action onComplete = null)
	{
		MasterAudio.FadeBusToVolume(group.ToString(), volume, time, onComplete);
	}

	public void MuteBgm(bool isMuted)
	{
		foreach (AudioGroupName group in new[] { AudioGroupName.BGM_MENU, AudioGroupName.BGM_MATCH, AudioGroupName.BGM_TRAINING }) {
			Mute(group, isMuted);
		}
	}

	public void MuteSfx(bool isMuted)
	{
		Mute(AudioGroupName.SFX, isMuted);
	}

	private static void Mute(AudioGroupName group, bool isMuted)
	{
		if (isMuted) {
			MasterAudio.MuteBus(group.ToString());
		} else {
			MasterAudio.UnmuteBus(group.ToString());
		}
	}
}
