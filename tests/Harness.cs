using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: the lobby stand-in reached through http_proxy (this process only),
/// a fresh scene for each test, and frames run as Unity would run them.
/// </summary>
static class Harness
{
	static Harness()
	{
		Environment.SetEnvironmentVariable("http_proxy", LobbyServer.Start());
	}

	public static void Reset()
	{
		EngineHost.Reset();
		LobbyServer.Accounts.Clear();
		Session.sessionPlayer = new SessionPlayer();
	}

	public static void Frames(int count, float deltaTime = 0.1f)
	{
		for (var i = 0; i < count; i++)
		{
			EngineHost.RunFrame(deltaTime);
		}
	}

	/// <summary>
	/// Runs short frames until the condition holds, as the server's answers arrive.
	/// </summary>
	public static void RunUntil(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out");
			EngineHost.RunFrame(0.01f);
			Thread.Sleep(2);
		}
	}

	/// <summary>
	/// The start: a fresh scene with the platform on the "IntegrationService" object, run until it is
	/// signed in and has synced its wealth.
	/// </summary>
	public static T SignIn<T>() where T : AbstractWebPlatform
	{
		Reset();
		var platform = new GameObject("IntegrationService").AddComponent<T>();
		RunUntil(() => platform.wealthSynced);
		return platform;
	}

	public static LobbyAccount Account()
	{
		return LobbyServer.Accounts[LobbyServer.Accounts.Count - 1];
	}

	/// <summary>
	/// What the game logs while the action runs and, given a text, until the log holds it.
	/// </summary>
	public static string Log(Action action, string until = "")
	{
		var original = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
			RunUntil(() => log.ToString().Contains(until));
		}
		finally
		{
			Console.SetOut(original);
		}
		return log.ToString();
	}
}
