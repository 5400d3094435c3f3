using System.Collections;
using UnityEngine;

/// <summary>
/// A level's scripted scenario, started from Start. Each spawned unit starts in a group of its own.
/// </summary>
public abstract class NativeScenario : MonoBehaviour
{
	void Start()
	{
		StartScenario();
	}

	protected abstract void StartScenario();

	/// <summary>
	/// Spawns the player's hero: the given kind, or the side's own hero.
	/// </summary>
	protected void SpawnHero(Player player, MonsterKind? heroKind)
	{
		var owner = player == Player.Human ? The.Players.Human : The.Players.Computer;
		Spawn(heroKind ?? (player == Player.Human ? MonsterKind.SteamHero : MonsterKind.AlienHero), owner);
	}

	/// <summary>
	/// After the delay, spawns count units of the wave's kind for its player, interval seconds apart.
	/// </summary>
	protected void SpawnWave(WaveInfo wave, float delay, int count, float interval)
	{
		StartCoroutine(SpawnWaveCoroutine(wave, delay, count, interval));
	}

	IEnumerator SpawnWaveCoroutine(WaveInfo wave, float delay, int count, float interval)
	{
		yield return new WaitForSeconds(delay);
		for (var i = 0; i < count; i++)
		{
			Spawn(wave.kind, wave.player);
			yield return new WaitForSeconds(interval);
		}
	}

	static void Spawn(MonsterKind kind, PlayerClass owner)
	{
		var monster = new GameObject(kind.ToString()).AddComponent<Monster>();
		monster.MonsterKind = kind;
		monster.attackable.player = owner;
		owner.Monsters.Add(monster);
		var group = new MonsterGroup();
		group.Add(monster);
		owner.Groups.Add(group);
	}
}
