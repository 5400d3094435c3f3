/// <summary>
/// A level's index and name, fixed at construction.
/// </summary>
public class LevelConfig
{
	public readonly int Index;
	public readonly string Name;

	public LevelConfig(int index, string name)
	{
		Index = index;
		Name = name;
	}
}
