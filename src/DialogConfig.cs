/*
 * Bundles what one dialog needs: text, buttons with their default accept and cancel choices,
 * timeout, icon, session and whether play pauses. Overloaded constructors cover button dialogs,
 * speaker lines and icon-only lines; the speaker and icon-only forms default Pause to false and
 * leave Buttons as None.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class DialogConfig
{
	public Monster Speaker;
	public string Text;
	public DialogButton Buttons;
	public DialogButton DefaultAccept;
	/// <summary>
	/// The speaker and icon-only constructors never assign this, so this initial value is the one
	/// they keep.
	/// </summary>
	public DialogButton DefaultCancel = DialogButton.Close;
	public float Timeout;
	public string Session;
	public Texture2D Icon;
	public bool WasSkipped;
	
	// пауза во время показа
	public bool Pause = true;

	public DialogConfig(
		string text, 
		DialogButton buttons  = DialogButton.None,
		DialogButton defaultAccept  = DialogButton.None,
		DialogButton defaultCancel  = DialogButton.Close,
		float timeout = 10,
		
		Texture2D icon = null,
		
		string session = null,
		bool pause = true
		)
	{
		Text = text;
		Buttons = buttons;
		DefaultAccept = defaultAccept;
		DefaultCancel = defaultCancel;
		Timeout = timeout;
		Icon = icon;
		
		this.Session = session;
		this.Pause = pause;
	}
	
	public DialogConfig(
		Monster speaker,
		string text,
		float timeout = 10,
		
		Texture2D icon = null,
		
		string session = null,
		bool pause = false
		)
	{
		Speaker = speaker;
		Text = text;
		this.Timeout = timeout;
		// An explicit icon wins, otherwise the speaker's face is used; both checks use Unity's
		// object truth test, so a destroyed icon also falls through.
		this.Icon = icon ? icon : (speaker ? speaker.InternalPrefabConfig.Face : null);
		
		this.Session = session;
		this.Pause = pause;
	}
	
	public DialogConfig(
		Texture2D icon,
		string text,
		float timeout = 10,
		
		string session = null,
		bool pause = false
		)
	{
		Text = text;
		Timeout = timeout;
		Icon = icon;
		
		this.Session = session;
		this.Pause = pause;
	}
	
	/// <summary>
	/// Same fields as the text-first button constructor, with the icon given first.
	/// </summary>
	public DialogConfig(
		Texture2D icon,
		string text,
		DialogButton buttons = DialogButton.None,
		DialogButton defaultAccept = DialogButton.None,
		DialogButton defaultCancel = DialogButton.Close,
		float timeout = 10,
		
		string session = null,
		bool pause = true
		)
	{
		Text = text;
		Buttons = buttons;
		DefaultAccept = defaultAccept;
		DefaultCancel = defaultCancel;
		Timeout = timeout;
		Icon = icon;
		
		this.Session = session;
		this.Pause = pause;
	}
}
