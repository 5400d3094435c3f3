using UnityEngine;

/// <summary>
/// A unit. It belongs to one group, and to the stack of its kind in that group, at a time.
/// </summary>
public class Monster : MonoBehaviour
{
	public MonsterKind MonsterKind;
	public Attackable attackable = new Attackable();
	public MonsterGroup Group;
	public MonsterStack Stack;
	public HealthBar healthBar = new HealthBar();
	public GraphTraveler graphTraveler = new GraphTraveler();
	public MonsterConfig config = new MonsterConfig();
	public PrefabConfig InternalPrefabConfig = new PrefabConfig();
	public Vector3 punchVelocity;
	bool active = true;
	bool deathLocked;

	public void SetGroup(MonsterGroup group, MonsterStack stack)
	{
		Group = group;
		Stack = stack;
	}

	public bool IsAlive()
	{
		return deathLocked || attackable.health > 0;
	}

	/// <summary>
	/// Whether the unit moves on the path graph.
	/// </summary>
	public bool IsActive()
	{
		return active;
	}

	public void Activate()
	{
		active = true;
	}

	public void Deactivate(bool lockDeath)
	{
		active = false;
		deathLocked = lockDeath;
	}

	public void UnlockDeath()
	{
		deathLocked = false;
	}

	/// <summary>
	/// Away from the effect, scaled by its power.
	/// </summary>
	public Vector3 GetPunchVelocity(Quaternion casterRotation, Vector3 effectPosition, SpellLevelConfig spellLevelConfig, float power)
	{
		return (transform.position - effectPosition).normalized * power;
	}

	public void Punch(Vector3 velocity, bool lockFreezeTime)
	{
		punchVelocity = velocity;
	}
}
