/// <summary>
/// An int setting.
/// </summary>
public struct pint
{
	public int Value;

	public static implicit operator pint(int value)
	{
		return new pint { Value = value };
	}
}
