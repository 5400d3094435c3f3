// Stand-in for the game's lobby server and for the partner web API that the game calls by URL
// (Kongregate's user_info.json), reached through http_proxy. It keeps its state in memory and signs
// anyone in. It is billing's stand-in too: a payment it starts is never paid, and only a test's own
// Credit call adds to an account as if a payment had arrived. For duels it plays the duel server's part:
// an invite, an accept and a start each leave the players a command, which their next ping answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class LobbyServer
{
	public static readonly List<LobbyAccount> Accounts = new List<LobbyAccount>();
	public static readonly Dictionary<string, JsonObject> KongregateUsers = new Dictionary<string, JsonObject>();
	static WebApplication app;

	/// <summary>
	/// A test's own hold on the sign-in answers, as a slow lobby would keep them.
	/// </summary>
	public static Task SignInHold = Task.CompletedTask;

	/// <summary>
	/// Starts the stand-in once, on a free loopback port, and gives its address.
	/// </summary>
	public static string Start()
	{
		lock (Accounts)
		{
			if (app == null)
			{
				var builder = WebApplication.CreateSlimBuilder();
				builder.Logging.ClearProviders();
				builder.WebHost.UseUrls("http://127.0.0.1:0");
				app = builder.Build();
				app.Run(Handle);
				app.StartAsync().Wait();
			}
			return app.Urls.First();
		}
	}

	public static LobbyAccount Find(string uid)
	{
		lock (Accounts)
		{
			return Accounts.LastOrDefault(a => a.uid == uid);
		}
	}

	/// <summary>
	/// A test's own call: credits the account as if a payment had arrived.
	/// </summary>
	public static void Credit(string uid, string type, int amount)
	{
		Find(uid).wealth[type] += amount;
	}

	/// <summary>
	/// A test's own call: one player invites another to a duel, which the invited player's next ping
	/// tells.
	/// </summary>
	public static void Invite(string fromUid, string toUid)
	{
		var invited = Find(toUid);
		invited.invite = new JsonObject { ["nick"] = fromUid, ["gameId"] = Guid.NewGuid().ToString("N") };
		invited.commands.Enqueue(DuelCommand("UnseenInvite", false, null));
	}

	/// <summary>
	/// A duel command for a ping's answer, with the game's class name as its type hint.
	/// </summary>
	static JsonObject DuelCommand(string duelStatus, bool isHost, string gameId)
	{
		return new JsonObject { ["$type"] = "DuelCommand", ["duelStatus"] = duelStatus, ["isHost"] = isHost, ["gameId"] = gameId };
	}

	public static void AddKongregateUser(string id, string username, string avatar, params string[] friendIds)
	{
		KongregateUsers[id] = new JsonObject
		{
			["user_id"] = id,
			["friend_ids"] = new JsonArray(friendIds.Select(f => (JsonNode)f).ToArray()),
			["user_vars"] = new JsonObject { ["username"] = username, ["avatar_url"] = avatar, ["gender"] = "" }
		};
	}

	static async Task Handle(HttpContext context)
	{
		var path = context.Request.Path.Value;
		var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
		var request = body == "" ? null : JsonNode.Parse(body);
		var at = path.IndexOf("/rest/");
		var call = at < 0 ? path : path.Substring(at + 6);
		if (call == "auth")
		{
			await SignInHold;
		}
		JsonNode answer;
		lock (Accounts)
		{
			if (call == "/api/user_info.json")
			{
				answer = KongregateInfo(context.Request.Query);
			}
			else if (call == "auth")
			{
				answer = SignIn(request);
			}
			else
			{
				string token = context.Request.Query["playerToken"];
				token = token ?? (string)request?["playerToken"];
				var account = Accounts.Find(a => token != null && a.token == token);
				if (account == null)
				{
					context.Response.StatusCode = 401;
					return;
				}
				answer = Answer(call, account, request);
			}
		}
		if (answer == null)
		{
			context.Response.StatusCode = 404;
			return;
		}
		context.Response.ContentType = "application/json";
		await context.Response.WriteAsync(answer.ToJsonString());
	}

	static JsonNode SignIn(JsonNode request)
	{
		var uid = (string)request["uid"];
		var partner = (string)request["partner"];
		var account = Accounts.Find(a => a.uid == uid && a.partner == partner);
		if (account == null)
		{
			account = new LobbyAccount { uid = uid, partner = partner };
			Accounts.Add(account);
		}
		account.signIn = request.AsObject();
		account.token = Guid.NewGuid().ToString("N");
		return new JsonObject { ["playerToken"] = account.token };
	}

	static JsonNode Answer(string call, LobbyAccount account, JsonNode request)
	{
		switch (call)
		{
			case "wealth":
				foreach (var transaction in request["transactions"].AsArray())
				{
					// A purchase that the game reports was paid through Credit already.
					if (!((string)transaction["transactionType"]).StartsWith("Purchase"))
					{
						account.wealth[(string)transaction["type"]] += (int)transaction["amount"];
					}
				}
				return new JsonArray(account.wealth.Select(w => (JsonNode)new JsonObject { ["type"] = w.Key, ["balance"] = w.Value, ["secondsTillNext"] = 0 }).ToArray());
			case "payment/init":
				return new JsonObject { ["data"] = StartPayment(account, (string)request["paymentSystem"], (string)request["type"]) };
			case "integration/changeUid":
				var uid = (string)request["uid"];
				var free = !Accounts.Any(a => a != account && a.uid == uid && a.partner == account.partner);
				if (free)
				{
					account.uid = uid;
				}
				return new JsonObject { ["success"] = free };
			case "save":
				account.save = request.AsObject();
				return new JsonObject { ["localSaveHash"] = (string)request["currentSaveHash"], ["remoteSaveHash"] = (string)request["currentSaveHash"] };
			case "game/lvlDone":
				account.levelsDone.Add(request.AsObject());
				return new JsonObject();
			case "integration/myInfo":
				account.profile = request.AsObject();
				return new JsonObject();
			case "integration/getFriends":
				account.friends = request.AsArray();
				return new JsonObject { ["friends"] = account.friends.DeepClone() };
			case "integration/referer":
				account.referer = (string)request["referer"];
				return new JsonObject();
			case "integration/friendInfo":
				var friend = account.friends.FirstOrDefault(f => (string)f["uid"] == (string)request["uid"]);
				return friend == null ? null : new JsonObject { ["name"] = (string)friend["name"], ["lastName"] = (string)friend["lastName"], ["rating"] = 1200 };
			case "integration/duel/invite":
				return account.invite == null ? null : account.invite.DeepClone();
			case "ping/2":
				return account.commands.Count == 0 ? new JsonObject() : new JsonObject { ["command"] = account.commands.Dequeue() };
			case "integration/duel/accept":
			case "integration/duel/start":
				// The invited player accepts: the inviter is ready. The inviter starts: both play, the
				// inviter hosting the invite's game.
				var other = account.invite == null ? null : Find((string)account.invite["nick"]);
				if (other == null)
				{
					return new JsonObject { ["success"] = false };
				}
				var gameId = (string)account.invite["gameId"];
				if (call.EndsWith("accept"))
				{
					other.invite = new JsonObject { ["nick"] = account.uid, ["gameId"] = gameId };
					other.commands.Enqueue(DuelCommand("ReadyGame", false, null));
				}
				else
				{
					account.commands.Enqueue(DuelCommand("Started", true, gameId));
					other.commands.Enqueue(DuelCommand("Started", false, gameId));
				}
				return new JsonObject { ["success"] = true };
			case "integration/duel/deny":
			case "integration/duel/finish":
			case "integration/duel/cancel":
				account.invite = null;
				return new JsonObject { ["success"] = true };
		}
		return null;
	}

	/// <summary>
	/// Starts a payment, which stays unpaid: for Mail.ru the dialog's object literal, for the others a
	/// payment token.
	/// </summary>
	static string StartPayment(LobbyAccount account, string paymentSystem, string type)
	{
		account.payments.Add(paymentSystem + ":" + type);
		if (paymentSystem == "MOIMIR_RU")
		{
			var rubies = new string(type.Where(char.IsDigit).ToArray());
			return "{service_id: " + account.payments.Count + ", service_name: '" + type + "', mailiki_price: " + (rubies == "" ? "1" : rubies) + "}";
		}
		return Guid.NewGuid().ToString("N");
	}

	static JsonNode KongregateInfo(IQueryCollection query)
	{
		JsonObject user;
		if (query.ContainsKey("user_id"))
		{
			if (!KongregateUsers.TryGetValue(query["user_id"], out user))
			{
				return new JsonObject { ["success"] = false };
			}
			user = user.DeepClone().AsObject();
			user["success"] = true;
			return user;
		}
		var users = ((string)query["user_ids"]).Split(',').Where(KongregateUsers.ContainsKey).Select(id => KongregateUsers[id].DeepClone());
		return new JsonObject { ["success"] = true, ["users"] = new JsonArray(users.ToArray()) };
	}
}
