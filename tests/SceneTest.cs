using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Servers;
using Xunit;

/// <summary>Base of every test: one scene per process, cleared before each test.</summary>
public abstract class SceneTest
{
	/// <summary>The stand-in hall server of the running start (loopback, a free port).</summary>
	protected static HallServer hall;
	/// <summary>The stand-in game (table) server of the running start.</summary>
	protected static GameServer game;
	/// <summary>The stand-in chat server: the client's fixed chat port on a free loopback address,
	/// which the hall names at login.</summary>
	protected static ChatServer chat;
	protected static string chatAddress;
	static MainRoot root;

	protected SceneTest()
	{
		// The previous test's start ends as on quitting: MainRoot closes its connections.
		if (root) Object.DestroyImmediate(root.gameObject);
		if (hall != null) hall.Stop();
		if (game != null) game.Stop();
		if (chat != null) chat.Stop();
		root = null;
		hall = null;
		game = null;
		chat = null;
		// The table is static in the game manager: the previous test's seats and spectators go.
		System.Array.Clear(GameEventManager.windPlayers, 0, 4);
		GameEventManager.presenters.Clear();
		GameEventManager.watchers.Clear();
		StateManager.State = new StateManager.NotLoggedIn();	// a test without the start may have moved it
		MyInfo.Instance = null;	// or left its own
		FrameLoop.Clear();
	}

	/// <summary>Waits (real time, at most 5 s) for what arrives over loopback, stepping frames unless told not to.</summary>
	protected static void Until(System.Func<bool> done, bool stepFrames = true)
	{
		System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(sw.ElapsedMilliseconds < 5000, "timed out; errors: " + string.Join(" | ", Debug.Errors));
			if (stepFrames) FrameLoop.Step(0.02f);
			Thread.Sleep(1);
		}
	}

	/// <summary>The text of the newest toast, or null when none shows.</summary>
	protected static string LastToast()
	{
		Transform t = ToastPanel.Instance.toastRespawnParent;
		return t.childCount == 0 ? null : t.GetChild(t.childCount - 1).GetComponent<Toast>().toastLabel.text;
	}

	/// <summary>Whether the chat login result has been handed to the chat manager.</summary>
	protected static bool ChatLoggedIn()
	{
		return Debug.Entries.Exists(e => e.message.StartsWith("<Chat.ResponseLoginResult(result=0"));
	}

	/// <summary>The start scene as the example builds it, connected to stand-in servers that the
	/// settings point at.</summary>
	protected static MainRoot StartGame()
	{
		string data = Path.GetTempFileName();
		chat = new ChatServer();
		System.Random random = new System.Random();
		for (int tries = 0; ; tries++)
		{
			IPAddress address = new IPAddress(new byte[] { 127, (byte)random.Next(1, 255), (byte)random.Next(1, 255), (byte)random.Next(1, 255) });
			try
			{
				chat.Start(address, ChatServer.PORT);
				chatAddress = address.ToString();
				File.WriteAllText(data, Regex.Replace(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, HallServer.DATA_FILE)),
					"^chat_server_addr .*$", "chat_server_addr " + address, RegexOptions.Multiline));
				break;
			}
			catch (SocketException)
			{
				if (tries == 20) throw;
			}
		}
		hall = new HallServer(data);
		File.Delete(data);
		hall.Start(0);
		game = new GameServer(hall.accounts);
		game.Start(0);
		string settings = Path.GetTempFileName();
		File.WriteAllText(settings, "hall=127.0.0.1:" + hall.Port + "\ngame=127.0.0.1:" + game.Port + "\n");
		ServerSettings.Load(settings);
		File.Delete(settings);
		root = StartScene.Build();
		return root;
	}
}
