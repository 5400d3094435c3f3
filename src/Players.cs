/// <summary>
/// One PlayerClass per side, created once and never replaced.
/// </summary>
public class Players
{
	public readonly PlayerClass Human = new PlayerClass();
	public readonly PlayerClass Computer = new PlayerClass();
}
