using System;
using com.kleberswf.lib.core;

/// <summary>
/// Keeps the end of the ads boost: while it lasts, the player's global stats modifier doubles.
/// Each watched ad adds adsBoostMinutes of real time.
/// </summary>
public class TimeManager : Singleton<TimeManager>
{
	public int adsBoostMinutes = 30;

	private DateTime _adsBoostEnd = DateTime.MinValue;

	public bool AdsBoostInEffect
	{
		get { return DateTime.Now < _adsBoostEnd; }
	}

	public void IncreaseAdsBoostTime()
	{
		DateTime from = AdsBoostInEffect ? _adsBoostEnd : DateTime.Now;
		_adsBoostEnd = from.AddMinutes(adsBoostMinutes);
	}
}
