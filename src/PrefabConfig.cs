/*
 * Prefab settings holding one face texture.
 */
using UnityEngine;

public class PrefabConfig
{
	public Texture2D Face;
}
