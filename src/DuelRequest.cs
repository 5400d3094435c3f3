/*
 * Duel challenge that carries the target user id, a protocol version and this machine's IP, read
 * once at construction.
 */
using UnityEngine;

public class DuelRequest : Request
{
	public long userId;
	public int protocolVersion;
	public string ip;

	public DuelRequest(long userId, int protocolVersion)
	{
		this.userId = userId;
		this.protocolVersion = protocolVersion;
		this.ip = Network.player.ipAddress;
	}

	public override string url
	{
		get
		{
			return "integration/duel";
		}
	}
}
