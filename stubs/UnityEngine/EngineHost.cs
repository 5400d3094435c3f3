// Unity engine stand-in: the host's entry. The host (the example, a test) runs frames with a given
// delta time: Start before a behaviour's first frame, Update on active behaviours, coroutines that
// are due, then the destroys whose time has come. Reset empties the scene and the engine's state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Tuple<Object, float>> pendingDestroy = new List<Tuple<Object, float>>();

		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var behaviours = objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
			foreach (var behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				GameObject.Send(behaviour, "Start", null);
			}
			foreach (var behaviour in behaviours.Where(b => b))
			{
				GameObject.Send(behaviour, "Update", null);
			}
			foreach (var coroutine in coroutines.ToArray().Where(c => !c.done && c.Ready))
			{
				coroutine.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var due in pendingDestroy.Where(d => d.Item2 <= Time.time).ToArray())
			{
				pendingDestroy.Remove(due);
				Object.DestroyImmediate(due.Item1);
			}
		}

		public static void Reset()
		{
			foreach (var go in objects.ToArray())
			{
				Object.DestroyImmediate(go);
			}
			coroutines.Clear();
			pendingDestroy.Clear();
			Time.time = 0;
			PlayerPrefs.values.Clear();
			Application.externalEvals.Clear();
			Application.openedUrls.Clear();
			Application.srcValue = "";
			Application.loadedLevelName = null;
			Screen.fullScreen = false;
			MasterServer.hosts.Clear();
			Network.isServer = Network.isClient = false;
			QualitySettings.SetQualityLevel(0);
		}
	}
}
