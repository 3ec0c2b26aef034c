// The host's part: builds the start scene, adds MainRoot and runs the frame loop.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

public static class Program {
	const float FrameTime = 0.02f;

	public static int Main(string[] args) {
		StartScene.Build();
		// Seconds to run: the first argument, else 3. Each frame waits out its 0.02 s of real time, as a game's frames do.
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 3f;
		Stopwatch clock = Stopwatch.StartNew();
		for (int frame = 1; frame * FrameTime <= seconds + 1e-4f; frame++) {
			FrameLoop.Step(FrameTime);
			int wait = (int)(frame * FrameTime * 1000 - clock.ElapsedMilliseconds);
			if (wait > 0) Thread.Sleep(wait);
		}
		Console.WriteLine("{0} frames, {1:F2} s of game time; {2} log entries, {3} errors.",
			Time.frameCount, Time.time, Debug.Entries.Count, Debug.Errors.Count);
		return Debug.Errors.Count == 0 ? 0 : 1;
	}
}

/// <summary>The start scene's root objects, as the game expects to find them.</summary>
public static class StartScene {
	/// <summary>Unity's built-in "UI" layer, where the foreground panels live.</summary>
	public const int UILayer = 5;

	public static MainRoot Build() {
		MainRoot root = new GameObject("MainRoot").AddComponent<MainRoot>();
		root.gameObject.AddComponent<AnalysisManager>();
		GameObject foreground = new GameObject("ForegroundUI");
		foreground.layer = UILayer;
		GameObject respawn = new GameObject("respawnTra");
		respawn.layer = UILayer;
		respawn.transform.parent = foreground.transform;
		foreground.AddComponent<ForegroundUI>().respawnTra = respawn.transform;
		ForegroundScene.Build(ForegroundUI.Instance);
		ProfileScene.Build(ForegroundUI.Instance);
		GiftScene.Build();
		StoreScene.Build(ForegroundUI.Instance);
		HallScene.Build(ForegroundUI.Instance);
		GameObject chatUI = new GameObject("ChatUI");
		chatUI.layer = UILayer;
		ChatScene.Build(chatUI);
		InGameScene.Build();
		return root;
	}
}
