// The host's part, and no more: plays the Unity player and the web page that host the game. It starts
// the lobby stand-in, points http_proxy at it (in this process only), creates the "IntegrationService"
// object with the platform named on the command line, answers the page's calls with sample logins, and
// runs frames until the sign-in and the first wealth sync are done.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		var name = args.Length > 0 ? args[0] : "DalderioStandalonePaymentService";
		name = name == "kongregate" ? "KongregatePaymentService" : name == "moimir" ? "MoimirRu" : name;
		Environment.SetEnvironmentVariable("http_proxy", LobbyServer.Start());
		LobbyServer.AddKongregateUser("1001", "Alice", "http://cdn.example/alice.png", "1002");
		LobbyServer.AddKongregateUser("1002", "Bob", "http://cdn.example/bob.png");

		var service = new GameObject("IntegrationService");
		var platform = (AbstractWebPlatform)service.AddComponent(typeof(AbstractWebPlatform).Assembly.GetType(name));
		var clock = Stopwatch.StartNew();
		var answered = 0;
		var syncedAt = TimeSpan.Zero;
		while (clock.Elapsed < TimeSpan.FromSeconds(15) && (syncedAt == TimeSpan.Zero || clock.Elapsed - syncedAt < TimeSpan.FromSeconds(1)))
		{
			EngineHost.RunFrame(0.05f);
			foreach (var script in Application.externalEvals.Skip(answered).ToArray())
			{
				answered++;
				AnswerPage(service, script);
			}
			if (platform.wealthSynced && syncedAt == TimeSpan.Zero)
			{
				syncedAt = clock.Elapsed;
			}
			Thread.Sleep(10);
		}

		Console.WriteLine();
		Console.WriteLine("Platform:  " + platform.GetPartnerName());
		Console.WriteLine("Signed in: " + (platform.CurrentAuth != null ? platform.CurrentAuth.ToString() : "no"));
		Console.WriteLine("Rubies:    " + platform.Get(WealthType.RUBIES) + ", premium: " + platform.Get(WealthType.PREMIUM_ACCOUNT));
		Console.WriteLine("Friends:   " + string.Join(", ", platform.friends.Select(f => f.name)));
		Console.WriteLine("The page was handed " + Application.externalEvals.Count + " script(s)");
		return platform.wealthSynced ? 0 : 1;
	}

	/// <summary>
	/// What the web page's scripts answer, as sample logins.
	/// </summary>
	static void AnswerPage(GameObject service, string script)
	{
		if (script.Contains("'OnKongregateAPILoaded'"))
		{
			service.SendMessage("OnKongregateAPILoaded", "1001|Alice|kongregate-token");
		}
		else if (script.StartsWith("passLoginData()"))
		{
			var login = "{\"vid\": \"2001\", \"session_key\": \"key\", \"app_id\": \"1\", \"window_id\": \"w1\", \"referer_id\": \"2002\"}";
			service.SendMessage("LoadLoginData", Convert.ToBase64String(Encoding.UTF8.GetBytes(login)));
		}
		else if (script.StartsWith("mailru.common.users.getInfo"))
		{
			service.SendMessage("LoadMyInfo", "{\"name\": \"Carol\", \"pic\": \"http://cdn.example/carol.png\", \"sex\": \"female\"}");
		}
		else if (script.StartsWith("mailru.common.friends.getAppUsers"))
		{
			service.SendMessage("LoadMyFriends", "[{\"uid\": \"2002\", \"first_name\": \"Dave\", \"last_name\": \"D\", \"pic\": \"http://cdn.example/dave.png\"}]");
		}
	}
}
