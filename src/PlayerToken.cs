/// <summary>
/// Holds a player token string, empty by default, and formats it with a label.
/// </summary>
internal class PlayerToken
{
    public string playerToken = string.Empty;
    
    public override string ToString ()
    {
        return string.Format ("PlayerToken: {0}", playerToken);
    }
}
