/*
 * Parameterless request whose "save/load" path alone identifies the call.
 */
namespace Assets.Scripts.run.Requests.Canceling
{
	class LoadSaveRequest : Request
	{
		public LoadSaveRequest()
		{
			
		}
		
		public override string url
		{
			get
			{
				return "save/load";
			}
		}
	}
}
