// Lobby stand-in: one player's account, as the stand-in keeps it in memory.
using System.Collections.Generic;
using System.Text.Json.Nodes;

public class LobbyAccount
{
	public string uid;
	public string partner;
	public string token;
	public JsonObject signIn;
	public Dictionary<string, int> wealth = new Dictionary<string, int> { { "RUBIES", 0 }, { "PREMIUM_ACCOUNT", 0 } };
	public List<string> payments = new List<string>();
	public JsonObject profile;
	public JsonArray friends = new JsonArray();
	public string referer;
	public JsonObject save;
	public List<JsonObject> levelsDone = new List<JsonObject>();
	public JsonObject invite;
	public Queue<JsonObject> commands = new Queue<JsonObject>();
}
