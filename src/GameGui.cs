using UnityEngine;

/// <summary>
/// The in-game GUI (The.gameLogic.gui, The.ui).
/// </summary>
public class GameGui
{
	public readonly Cinematic cinematic = new Cinematic();
	public bool ShowShortcuts = true;

	/// <summary>
	/// A damage number at the position, under the UI root; the caller adds the damage to it.
	/// </summary>
	public GameObject SpawnDamageText(float damage, Vector3 position)
	{
		var text = new GameObject("DamageText");
		text.transform.parent = GuiBase.uiRoot2D.transform;
		text.transform.position = position;
		text.AddComponent<UILabel>();
		text.AddComponent<AccumulatedNumber>();
		return text;
	}
}
