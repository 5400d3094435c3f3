/// <summary>
/// Reason for a wealth change; the sync counts Spend entries still queued.
/// </summary>
public enum TransactionType
{
	Spend,
	PurchaseRubies,
	PurchasePremium,
}
