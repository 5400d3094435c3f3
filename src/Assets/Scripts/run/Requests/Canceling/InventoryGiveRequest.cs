using System;

namespace Assets.Scripts.run.Requests.Canceling
{
	class InventoryGiveRequest : Request
	{
		public String itemId;

		public InventoryGiveRequest(String itemId, DateTime? expireDate)
		{
			this.itemId = itemId;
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
