using UnityEngine;

/// <summary>
/// Moves a unit along the level's path graph: how far along it is, and how fast it goes.
/// </summary>
public class GraphTraveler
{
	public float graphPosition;
	public Vector3 velocity;

	public Vector3 GetGraphPosition()
	{
		return new Vector3(graphPosition, 0, 0);
	}

	public Vector3 GetVelocity()
	{
		return velocity;
	}
}
