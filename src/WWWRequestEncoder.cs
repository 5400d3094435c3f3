using System.Text;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Posts a body as JSON to the lobby server, and reads its answers back into objects.
/// </summary>
public static class WWWRequestEncoder
{
	public static WWW Post(string url, object body)
	{
		return new WWW(GlobalSetup.LobbyServerAddress + url, Encoding.UTF8.GetBytes(JsonWriter.Serialize(body)));
	}

	public static T DecodeResponse<T>(WWWRequest request)
	{
		return JsonReader.Deserialize<T>(request.www.text);
	}
}
