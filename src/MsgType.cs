/// <summary>
/// Message kinds: a plain message or a join.
/// </summary>
public enum MsgType
{
	Msg,
	Join,
}
