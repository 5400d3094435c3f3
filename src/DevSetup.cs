using System;

public static class DevSetup
{
	/// <summary>
	/// Researches every unit for the session player, where GlobalSetup allows it.
	/// </summary>
	public static void AutoResearch()
	{
		if (!GlobalSetup.AllowAutoResearchUnits)
		{
			return;
		}
		foreach (MonsterKind kind in Enum.GetValues(typeof(MonsterKind)))
		{
			Session.sessionPlayer.ResearchedUnits.Add(kind);
		}
	}
}
