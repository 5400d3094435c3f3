// Unity engine stand-in (legacy networking): this machine's address, a server that is started and a
// client that connects to a registered host, without sending game traffic.
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace UnityEngine
{
	public sealed class Network
	{
		public static bool isServer { get; internal set; }
		public static bool isClient { get; internal set; }
		public static HostData connectedHost { get; internal set; }
		internal static int listenPort;

		public static NetworkPlayer player
		{
			get
			{
				var address = Dns.GetHostAddresses(Dns.GetHostName())
					.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
				return new NetworkPlayer { ipAddress = address != null ? address.ToString() : "127.0.0.1" };
			}
		}

		public static void InitializeServer(int connections, int listenPort, bool useNat)
		{
			Network.listenPort = listenPort;
			isServer = true;
		}

		public static void Connect(HostData host)
		{
			connectedHost = host;
			isClient = true;
		}
	}
}
