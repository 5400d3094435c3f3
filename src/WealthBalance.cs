/*
 * One entry of the wealth sync answer; type must name a WealthType exactly.
 */
using Assets.Scripts.run.Requests.Canceling;

public class WealthBalance
{
	public string type;
	public int balance;
	public long secondsTillNext;
}
