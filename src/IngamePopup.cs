using UnityEngine;

/// <summary>
/// A popup of the level's UI. Start hands over to ManualStart; Close hides a persistent popup and
/// destroys any other.
/// </summary>
public abstract class IngamePopup : MonoBehaviour
{
	protected bool persistent;

	void Start()
	{
		ManualStart();
	}

	protected abstract void ManualStart();

	public void Close()
	{
		if (persistent)
		{
			gameObject.SetActive(false);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
