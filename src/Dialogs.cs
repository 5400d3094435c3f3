/*
 * Shows dialogs through a scene-wide singleton, builds simple dialog views and cancels every
 * tracked dialog on skip. Show runs a coroutine that sets Showed, waits for a result, then closes
 * the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Dialogs : MonoBehaviour
{
	public SimpleDialog simpleDialog;
	
	public bool Showed = false;
	
	
	#region Singleton
	
    public static Dialogs singleton { get; private set; }
	
    private void Awake() 
	{
        singleton = this;
	}
	
	#endregion
	
	
	internal List<Dialog> dialogs = new List<Dialog>();
	internal HashSet<string> ClosedSessions = new HashSet<string>();


	/// <summary>
	/// Polls once per frame until Result is set, so callers can yield the coroutine Show returns to
	/// wait for an answer.
	/// </summary>
	protected IEnumerator ShowCoroutine(Dialog dialog)
	{
		singleton.Showed = true;
		while(dialog.Result == null)
		{
			yield return null;
		}
		
		dialog.Close();
		
		singleton.Showed = false;
	}
	
		
	public YieldInstruction Show(Dialog dialog)
	{
		return StartCoroutine(ShowCoroutine(dialog));
	}
	

	
	public bool IsAny()
	{
		return singleton.Showed;
	}
	
	public static SimpleDialog MakeSimple(DialogConfig config)
	{
		
		// Outside cinematics a fresh DialogCloud prefab is loaded and instantiated; during one,
		// the cinematic dialog panel is reused.
		if(!The.gameLogic.gui.cinematic.cinematicEnabled)
		{
			var effect = Instantiate(Resources.Load ("DialogCloud/DialogCloud", typeof(Transform))) as Transform;
	        var dialog = effect.GetComponent<DialogCloud>();
			
			return dialog.Configure(config);
		}
		else
		{
			DialogCloudCinematic panel = The.gameLogic.gui.cinematic.GetDialogPanel();
			
			return panel.Configure(config);
		}
	}
	
	public static void SkipCurrentSession()
	{
		foreach (var dialog in singleton.dialogs)
		{
			dialog.Cancel();
		}
	}
}
