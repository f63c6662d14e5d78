using System;

public static class TimeUtil
{
	/// <summary>
	/// Formats seconds as m:ss, with hundredths (m:ss.ff) when showFraction is set.
	/// </summary>
	public static string FormatTime(float seconds, bool showFraction)
	{
		TimeSpan time = TimeSpan.FromSeconds(Math.Max(0f, seconds));
		string text = (int)time.TotalMinutes + ":" + time.Seconds.ToString("00");
		if (showFraction)
		{
			text += "." + (time.Milliseconds / 10).ToString("00");
		}
		return text;
	}
}
