/// <summary>
/// A wave entry: a monster kind and its player, both fixed once built.
/// </summary>
public class WaveInfo
{
	public readonly MonsterKind kind;
	public readonly PlayerClass player;

	public WaveInfo(MonsterKind kind, PlayerClass player)
	{
		this.kind = kind;
		this.player = player;
	}
}
