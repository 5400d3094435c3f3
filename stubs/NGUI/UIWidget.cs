// NGUI 2.x replacement: the base of widgets, with a colour.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public virtual void MakePixelPerfect()
	{
	}
}
