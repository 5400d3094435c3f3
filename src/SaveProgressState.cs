/*
 * Local and remote save hashes side by side, printable for logging.
 */
using System;

public class SaveProgressState
{
	public string localSaveHash;
	public string remoteSaveHash;

	public override string ToString()
	{
		return String.Format("LocalSaveHash: {0}, RemoteSaveHash: {1}", localSaveHash, remoteSaveHash);
	}
}
