/*
 * Request to "wealth/addItem" that grants an item by its string id, with an expiry date that may
 * be null.
 */
using System;

namespace Assets.Scripts.run.Requests.Canceling
{
	class InventoryGiveRequest : Request
	{
		public String itemId;
		public DateTime? expireDate;

		public InventoryGiveRequest(String itemId, DateTime? expireDate)
		{
			this.itemId = itemId;
			this.expireDate = expireDate;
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
