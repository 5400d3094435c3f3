// Unity Standard Assets namespace stand-in: the game imports UnityStandardAssets.ImageEffects but uses
// nothing from it, so the namespace only has to exist.
namespace UnityStandardAssets.ImageEffects
{
	internal class ImageEffects
	{
	}
}
