/// <summary>
/// A value over a range of levels, from FromValue at From to ToValue at To; with a difficulty, it
/// holds only for that difficulty.
/// </summary>
public class Curve
{
	public readonly DifficultyLevel? Difficulty;
	public readonly float From;
	public readonly float To;
	public readonly float FromValue;
	public readonly float ToValue;

	public Curve(float from, float to, float value) : this(null, from, to, value, value)
	{
	}

	public Curve(DifficultyLevel? difficulty, float from, float to, float fromValue, float toValue)
	{
		Difficulty = difficulty;
		From = from;
		To = to;
		FromValue = fromValue;
		ToValue = toValue;
	}
}
