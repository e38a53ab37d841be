/// <summary>
/// Texts made from numbers.
/// </summary>
public static class StringUtils
{
	/// <summary>
	/// Minutes and seconds as "mm:ss", e.g. 2 and 5 give "02:05".
	/// </summary>
	public static string GetTimeFormattedString(int minutes, int seconds)
	{
		return minutes.ToString("00") + ":" + seconds.ToString("00");
	}
}
