/// <summary>
/// Receives purchases that SyncWealthCoroutine finds: the item, the new balance and the rise.
/// </summary>
public interface IPurchaseCallback
{
	void PurchaseMade(ItemType type, int balance, int amountAdded);
}
