// Unity engine stand-in (legacy networking): a player's network address.
namespace UnityEngine
{
	public struct NetworkPlayer
	{
		public string ipAddress { get; internal set; }
	}
}
