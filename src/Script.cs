/// <summary>
/// The base of the game's plain (non-component) scripts.
/// </summary>
public class Script
{
}
