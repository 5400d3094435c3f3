/*
 * One saved-game record with description, hash, creation time and format number, plus a ToString
 * for logging.
 */
using System;

public class SaveLogInfo
{
	public string description;
	public string saveHash;
	public long createdAt;
	public int format;

	public override string ToString()
	{
		return String.Format("Description: {0}, SaveHash: {1}, CreatedAt: {2}, Format: {3}", description, saveHash, createdAt, format);
	}
}
