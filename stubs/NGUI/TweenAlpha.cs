// NGUI 2.x replacement: fades the widgets of an object to an alpha.
using UnityEngine;

/// <summary>
/// Begin starts from the current alpha, and each frame writes alpha to every child widget, inactive
/// ones too.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1;
	public float to = 1;

	public float alpha
	{
		get
		{
			var widget = GetComponent<UIWidget>();
			return widget != null ? widget.color.a : to;
		}
		set
		{
			foreach (var widget in gameObject.GetComponentsInChildren<UIWidget>(true))
			{
				widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, value);
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		var tween = go.GetComponent<TweenAlpha>();
		if (tween == null)
		{
			tween = go.AddComponent<TweenAlpha>();
		}
		tween.from = tween.alpha;
		tween.to = alpha;
		tween.Restart(duration);
		return tween;
	}
}
