/// <summary>
/// A queued wealth change that Add records and SyncWealthCoroutine reports.
/// </summary>
public class Transaction
{
	public WealthType type;
	public int amount;
	public TransactionType transactionType;
}
