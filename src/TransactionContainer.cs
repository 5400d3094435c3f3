/*
 * Queued transactions, all counted as unreported: the count is the list size.
 */
using System.Collections.Generic;

public class TransactionContainer
{
	public List<Transaction> transactionQueue = new List<Transaction>();

	public int GetUnreportedTransactionsCount()
	{
		return transactionQueue.Count;
	}
}
