using UnityEngine;

/// <summary>
/// A unit's health bar. In a stack the bars line up above the first unit, each at its own offset.
/// </summary>
public class HealthBar
{
	public Transform anchor;
	public float offset;

	public void ClearOffset()
	{
		anchor = null;
		offset = 0;
	}

	/// <summary>
	/// Places the bar at the offset above the anchor and returns the next bar's offset: the bars of
	/// all total units share one unit of height.
	/// </summary>
	public float SetOffset(Transform anchor, float offset, int total)
	{
		this.anchor = anchor;
		this.offset = offset;
		return offset + 1f / total;
	}
}
