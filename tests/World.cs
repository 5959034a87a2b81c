using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty world with fresh saves, the project's two server settings pointed
/// at one server stand-in in this process.
/// </summary>
public abstract class World : IDisposable
{
	static GameServer server;

	protected World()
	{
		if (server == null)
		{
			server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"));
			server.Start(0);
		}
		PointAt(server.BaseUrl);
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
		Host.Reset();
		XQPlugins.XQMoreGame.url = null;
		// XQInsert lets one init per process reach its manager, and the saves read their prefs once;
		// each test is a fresh start.
		foreach (Type type in new[] { typeof(XQPlugins.XQInsert), typeof(XQPlugins.XQADSave), typeof(XQPlugins.XQOtherSave) })
			type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>Points both settings at a server; http://127.0.0.1:1/ has none.</summary>
	protected static void PointAt(string baseUrl)
	{
		XQPlugins.XQADConfig.aspURL = baseUrl + "ADConfig.aspx";
		AspNet.aspURL = baseUrl + "Leaderboard.aspx";
	}

	protected static bool Printed(string line)
	{
		return Host.Output.Contains(line);
	}

	public void Dispose()
	{
		Host.Reset();
	}
}
