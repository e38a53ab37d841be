using System;

/// <summary>
/// The match's events: each raiser calls the handlers of its event, if any.
/// </summary>
public static class MatchEventsManager
{
	public static event Action<bool> OnSetActiveBall;

	public static void SetActiveBall(bool isActive)
	{
		if (OnSetActiveBall != null) OnSetActiveBall(isActive);
	}
}
