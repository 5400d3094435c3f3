/// <summary>
/// The part of a unit that can be hit: its owner, its health, and whether it shows or hides behind
/// the first unit of its stack.
/// </summary>
public class Attackable
{
	public PlayerClass player;
	public float health = 100;
	float damageReceived;
	bool hiddenForGroup;

	public void HideForGroup()
	{
		hiddenForGroup = true;
	}

	public void ShowForGroup(bool immediate)
	{
		hiddenForGroup = false;
	}

	public void ReceiveDamage(float damage)
	{
		damageReceived += damage;
	}

	/// <summary>
	/// Takes the damage received since the last call from the health, and returns it.
	/// </summary>
	public float ApplyHit()
	{
		var damage = damageReceived;
		damageReceived = 0;
		health -= damage;
		return damage;
	}

	public bool IsVisible()
	{
		return !hiddenForGroup;
	}
}
