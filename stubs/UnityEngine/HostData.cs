// Unity engine stand-in (legacy networking): a game registered with the master server.
namespace UnityEngine
{
	public sealed class HostData
	{
		public string gameType;
		public string gameName;
		public string ip;
		public int port;
	}
}
