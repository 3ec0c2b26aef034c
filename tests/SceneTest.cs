using System.IO;
using UnityEngine;
using Servers;

/// <summary>Base of every test: one scene per process, cleared before each test.</summary>
public abstract class SceneTest
{
	/// <summary>The stand-in hall server of the running start (loopback, a free port).</summary>
	protected static HallServer hall;
	static MainRoot root;

	protected SceneTest()
	{
		// The previous test's start ends as on quitting: MainRoot closes its connections.
		if (root) Object.DestroyImmediate(root.gameObject);
		if (hall != null) hall.Stop();
		root = null;
		hall = null;
		FrameLoop.Clear();
	}

	/// <summary>The start scene as the example builds it, connected to stand-in servers that the
	/// settings point at.</summary>
	protected static MainRoot StartGame()
	{
		hall = new HallServer();
		hall.Start(0);
		string settings = Path.GetTempFileName();
		File.WriteAllText(settings, "hall=127.0.0.1:" + hall.Port + "\n");
		ServerSettings.Load(settings);
		File.Delete(settings);
		root = StartScene.Build();
		return root;
	}
}
