// NGUI 2.x replacement: the base of tweens; it runs over game time, then calls onFinished and stops.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);

	public OnFinished onFinished;
	public float duration = 1;
	float factor;

	protected void Restart(float duration)
	{
		this.duration = duration;
		factor = 0;
		onFinished = null;
		enabled = true;
	}

	void Update()
	{
		factor = duration > 0 ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1;
		OnUpdate(factor);
		if (factor >= 1)
		{
			enabled = false;
			if (onFinished != null)
			{
				onFinished(this);
			}
		}
	}

	protected abstract void OnUpdate(float factor);
}
