/// <summary>
/// Bonus answer: its name, type, reward kind, amount and whether it is completed.
/// </summary>
public class BonusResponse
{
	public int amount;
	public BonusType bonusType;
	public bool completed;
	public string name;
	public RewardType rewardType;
}
