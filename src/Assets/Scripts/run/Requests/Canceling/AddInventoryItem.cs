/*
 * Request for the "wealth/addItem" endpoint that carries one integer item id.
 */
namespace Assets.Scripts.run.Requests.Canceling
{
	class AddInventoryItem : Request
	{
		public int itemId;

		public AddInventoryItem()
		{
		}

		public override string url
		{
			get
			{
				return "wealth/addItem";
			}
		}
	}
}
