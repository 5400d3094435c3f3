// Unity engine stand-in (legacy networking): the master server, a plain in-process registry of hosted
// games keyed by game type and game name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class MasterServer
	{
		internal static readonly List<HostData> hosts = new List<HostData>();
		static string requestedType;

		public static void RegisterHost(string gameTypeName, string gameName)
		{
			hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName, ip = Network.player.ipAddress, port = Network.listenPort });
		}

		public static void RequestHostList(string gameTypeName)
		{
			requestedType = gameTypeName;
		}

		public static HostData[] PollHostList()
		{
			return hosts.Where(h => h.gameType == requestedType).ToArray();
		}
	}
}
