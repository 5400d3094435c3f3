/*
 * Unit level settings, holding the health bar's offset as a Vector3.
 */
using UnityEngine;

public class UnitLevelConfig
{
	public Vector3 HealthBarOffset;
}
