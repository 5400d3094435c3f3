/*
 * Stretches its object into a backdrop behind a window, with a unit box collider that catches
 * clicks. When closeOnClick is set, a click destroys the parent window.
 */
using UnityEngine;

internal class WindowBackgroundCloser : MonoBehaviour
{
	public bool closeOnClick = false;
	
	#region Unity events

	private void Start()
	{
		SetSize();
        
		var collider = gameObject.AddComponent<BoxCollider>();
		collider.size = Vector3.one;
		collider.center = Vector3.zero;
		
		if (closeOnClick)
		{
			UIEventListener.Get(gameObject).onClick = Close;
		}
	}
    
	private void OnEnable()
	{
		// Resizing again on each enable reads the current screen size.
		SetSize();
	}
    
	#endregion

	private void SetSize()
	{
		// The scale is three screen sizes divided by the GUI resize factor.
		transform.localScale = (new Vector2(Screen.width*3f/GuiBase.resizeKoef, Screen.height*3f/GuiBase.resizeKoef));
		transform.localPosition = new Vector3(0, 0, 1);
	}

	private void Close(GameObject go)
	{
		Close();
	}
    
	public void Close()
	{
		NGUITools.DestroyImmediate(transform.parent.gameObject);
	}
}
