/// <summary>
/// Build target groups, with Standalone as the only value.
/// </summary>
public enum BuildTargetGroupDaldeRio
{
	Standalone,
}
