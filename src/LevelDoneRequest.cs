/// <summary>
/// Reports a finished level to "game/lvlDone" with its index, its campaign and whether it was won.
/// </summary>
public class LevelDoneRequest : Request
{
	public int level;
	public Campaign campaign;
	public bool win;

	public LevelDoneRequest(int level, Campaign campaign, bool win)
	{
		this.level = level;
		this.campaign = campaign;
		this.win = win;
	}

	public override string url
	{
		get
		{
			return "game/lvlDone";
		}
	}
}
