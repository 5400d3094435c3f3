using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A side of the game, with its units and their groups.
/// </summary>
public class PlayerClass
{
	public readonly List<MonsterGroup> Groups = new List<MonsterGroup>();
	public readonly List<Monster> Monsters = new List<Monster>();

	public IEnumerable<Monster> GetMonstersOnGraphWithin(float graphPosition, float radius, PlayerClass player)
	{
		return Monsters.Where(m => m != null && m.attackable.player == player && Math.Abs(m.graphTraveler.graphPosition - graphPosition) <= radius);
	}
}
