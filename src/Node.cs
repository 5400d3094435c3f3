/// <summary>
/// A point of the level's path graph.
/// </summary>
public class Node
{
}
