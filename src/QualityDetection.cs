using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The graphics quality levels the player may choose from, and the one this machine is good for.
/// </summary>
public static class QualityDetection
{
	public static IEnumerable<QualityLevel> GetAllowedQualityLevels()
	{
		return (QualityLevel[])Enum.GetValues(typeof(QualityLevel));
	}

	public static bool IsAutodetectQuality()
	{
		return PlayerPrefs.GetInt("AutodetectQuality", 1) == 1;
	}

	/// <summary>
	/// One level for every two cores and one more with 4 GB of memory, up to the highest allowed level.
	/// </summary>
	public static QualityLevel DetectQuality()
	{
		var level = SystemInfo.processorCount / 2 + (SystemInfo.systemMemorySize >= 4096 ? 1 : 0);
		return (QualityLevel)Math.Min(level, GetAllowedQualityLevels().Count() - 1);
	}

	public static void AutoChooseQualityLevel()
	{
		var detected = (int)DetectQuality();
		QualitySettings.SetQualityLevel(IsAutodetectQuality() ? detected : PlayerPrefs.GetInt("SelectedQualityLevel", detected));
	}
}
