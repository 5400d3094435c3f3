using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The project's settings, loaded from the ProjectConfig resource.
/// </summary>
public class ProjectConfig : MonoBehaviour
{
	public int Version;
	public int LastBuildVersion;
	public List<Language> Languages;
}
