/*
 * Parameterless request whose "save/info" path alone identifies the call.
 */
using Assets.Scripts.run.Requests.Canceling;

public class SaveInfoRequest : Request
{
	public SaveInfoRequest ()
	{
		
	}
	
	public override string url
	{
		get
		{
			return "save/info";
		}
	}
}
