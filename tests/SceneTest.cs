using System.IO;
using UnityEngine;
using Servers;

/// <summary>Base of every test: one scene per process, cleared before each test.</summary>
public abstract class SceneTest
{
	/// <summary>The stand-in hall server of the running start (loopback, a free port).</summary>
	protected static HallServer hall;
	/// <summary>The stand-in game (table) server of the running start.</summary>
	protected static GameServer game;
	static MainRoot root;

	protected SceneTest()
	{
		// The previous test's start ends as on quitting: MainRoot closes its connections.
		if (root) Object.DestroyImmediate(root.gameObject);
		if (hall != null) hall.Stop();
		if (game != null) game.Stop();
		root = null;
		hall = null;
		game = null;
		// The table is static in the game manager: the previous test's seats and spectators go.
		System.Array.Clear(GameEventManager.windPlayers, 0, 4);
		GameEventManager.presenters.Clear();
		GameEventManager.watchers.Clear();
		FrameLoop.Clear();
	}

	/// <summary>The start scene as the example builds it, connected to stand-in servers that the
	/// settings point at.</summary>
	protected static MainRoot StartGame()
	{
		hall = new HallServer();
		hall.Start(0);
		game = new GameServer();
		game.Start(0);
		string settings = Path.GetTempFileName();
		File.WriteAllText(settings, "hall=127.0.0.1:" + hall.Port + "\ngame=127.0.0.1:" + game.Port + "\n");
		ServerSettings.Load(settings);
		File.Delete(settings);
		root = StartScene.Build();
		return root;
	}
}
