// NGUI 2.x replacement: a widget that shows a texture; pixel-perfect scales it to the texture's size.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public override void MakePixelPerfect()
	{
		transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1);
	}
}
