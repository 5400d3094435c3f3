// NGUI 2.x replacement: a checkbox; it takes startsChecked on Start and toggles on a click.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public bool isChecked { get; set; }

	void Start()
	{
		isChecked = startsChecked;
	}

	void OnClick()
	{
		isChecked = !isChecked;
	}
}
