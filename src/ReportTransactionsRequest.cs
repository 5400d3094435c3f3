/*
 * Sends a whole batch of transactions to the "wealth" endpoint in one request.
 */
using System.Collections.Generic;

class ReportTransactionsRequest : Request
{
	public List<Transaction> transactions;

	public ReportTransactionsRequest(List<Transaction> transactions)
	{
		this.transactions = transactions;
	}

	public override string url
	{
		get
		{
			return "wealth";
		}
	}
}
