/// <summary>
/// Quality levels, lowest first, so a level compares below a threshold.
/// </summary>
public enum Quality
{
	Low,
	Medium,
	High
}

/// <summary>
/// The quality the game runs at, which DeactivatorOnLowQuality compares with its threshold; the
/// device's setting, High unless it is set lower.
/// </summary>
public static class QualityManager
{
	public static Quality quality = Quality.High;
}
