// Unity engine stand-in: game time, advanced by EngineHost.RunFrame.
namespace UnityEngine
{
	public sealed class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}
}
