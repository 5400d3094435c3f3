/*
 * A Dialog that adds nothing, passing its config and hide action straight to the base constructor.
 */
using System;

public class SimpleDialog : Dialog
{
	public SimpleDialog(DialogConfig config, Action hide) : base(config, hide)
	{
	}
}
