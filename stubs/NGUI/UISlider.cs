// NGUI 2.x replacement: a slider; when its value changes it sets UISlider.current and sends its
// function name to its event receiver.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public static UISlider current;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float value = 1;

	public float sliderValue
	{
		get { return value; }
		set
		{
			var clamped = Mathf.Clamp01(value);
			if (clamped == this.value)
			{
				return;
			}
			this.value = clamped;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				current = this;
				eventReceiver.SendMessage(functionName, clamped);
				current = null;
			}
		}
	}
}
