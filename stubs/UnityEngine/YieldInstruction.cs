// Unity engine stand-in: what a coroutine may wait on.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
