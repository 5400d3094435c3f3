using UnityEngine;

/// <summary>
/// A finished request to the lobby server and its answer.
/// </summary>
public class WWWRequest
{
	public readonly Request request;
	public readonly WWW www;

	public WWWRequest(Request request, WWW www)
	{
		this.request = request;
		this.www = www;
	}
}
