using System;
using UnityEngine;

/// <summary>
/// A question put to the player. It is open, in Dialogs.singleton.dialogs, until it closes. Its result
/// comes from a button, from the config's timeout (the default accept) or from a cancel (the default
/// cancel).
/// </summary>
public class Dialog
{
	public readonly DialogConfig Config;
	readonly Action hide;
	readonly float openedAt;
	DialogButton? result;

	public Dialog(DialogConfig config, Action hide)
	{
		Config = config;
		this.hide = hide;
		openedAt = Time.time;
		Dialogs.singleton.dialogs.Add(this);
	}

	public DialogButton? Result
	{
		get
		{
			if (result == null && Time.time - openedAt >= Config.Timeout)
			{
				result = Config.DefaultAccept;
			}
			return result;
		}
	}

	public void Answer(DialogButton button)
	{
		result = button;
	}

	public void Cancel()
	{
		Config.WasSkipped = true;
		result = Config.DefaultCancel;
	}

	public void Close()
	{
		Dialogs.singleton.dialogs.Remove(this);
		hide();
	}
}
