using System.Collections.Generic;

/// <summary>
/// The player's progress: the campaign being played and the researched units.
/// </summary>
public class SessionPlayer
{
	public Campaign CurrentCampaign;
	public HashSet<MonsterKind> ResearchedUnits = new HashSet<MonsterKind>();
}
