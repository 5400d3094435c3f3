/// <summary>
/// Holds an artifact's kind name and level, as ShareCollectArtifact receives them.
/// </summary>
public class Artifact
{
	public string ArtifactKind;
	public int Level;
}
