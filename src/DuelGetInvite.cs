/// <summary>
/// Parameterless request that fetches a pending duel invite from "integration/duel/invite".
/// </summary>
public class DuelGetInvite : Request
{
	public DuelGetInvite()
		: base()
	{
		
	}

	public override string url
	{
		get
		{
			return "integration/duel/invite";
		}
	}
}
