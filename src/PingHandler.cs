/*
 * Ping reply data; the base PingCommand's DoCommand does nothing unless a subclass overrides it.
 */
using System.Collections.Generic;

public class PingResponse
{
	public List<GiftResponse> gifts;
	public int sl;
	public List<BonusResponse> bonuses;
	public PingCommand command;
}

public class PingCommand
{
	public virtual void DoCommand()
	{
		
	}
}
