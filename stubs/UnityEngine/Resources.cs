// Unity engine stand-in: loads from Assets/Resources in the build output. "<path>.txt" is a TextAsset;
// "<path>.json" is a prefab: an object whose keys are component type names and whose values are
// that component's fields. A prefab is an asset: it is not in the scene until instantiated.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public sealed class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path);
			if (systemTypeInstance == typeof(TextAsset))
			{
				return File.Exists(file + ".txt") ? new TextAsset { text = File.ReadAllText(file + ".txt") } : null;
			}
			if (!File.Exists(file + ".json"))
			{
				return null;
			}
			var prefab = new GameObject(Path.GetFileName(path), false);
			foreach (var part in JObject.Parse(File.ReadAllText(file + ".json")).Properties())
			{
				var type = AppDomain.CurrentDomain.GetAssemblies()
					.Select(a => a.GetType(part.Name) ?? a.GetType("UnityEngine." + part.Name)).First(t => t != null);
				var component = prefab.GetComponent(type) ?? prefab.Attach(type);
				JsonConvert.PopulateObject(part.Value.ToString(), component);
			}
			return systemTypeInstance == typeof(GameObject) ? prefab : (Object)prefab.GetComponent(systemTypeInstance);
		}
	}
}
