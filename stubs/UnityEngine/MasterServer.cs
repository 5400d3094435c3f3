// Unity engine stand-in (legacy networking): the master server, a plain in-process registry of hosted
// games keyed by game type and game name. A requested list arrives on a later frame, as Unity's does.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class MasterServer
	{
		internal static readonly List<HostData> hosts = new List<HostData>();
		static HostData[] requested = new HostData[0];
		static float requestedAt;

		public static void RegisterHost(string gameTypeName, string gameName)
		{
			hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName, ip = Network.player.ipAddress, port = Network.listenPort });
		}

		/// <summary>
		/// The list of the type's games as they are now, which arrives on a later frame.
		/// </summary>
		public static void RequestHostList(string gameTypeName)
		{
			requested = hosts.Where(h => h.gameType == gameTypeName).ToArray();
			requestedAt = Time.time;
		}

		public static HostData[] PollHostList()
		{
			return Time.time > requestedAt ? requested : new HostData[0];
		}
	}
}
