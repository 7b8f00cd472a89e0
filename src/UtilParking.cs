/// <summary>
/// Formats seconds as minutes:seconds, dropping fractions: 125.7 gives 02:05.
/// </summary>
public static class UtilParking
{
	public static string FormatSeconds(float seconds)
	{
		return string.Format("{0:00}:{1:00}", (int)seconds / 60, (int)seconds % 60);
	}
}
