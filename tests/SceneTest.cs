using UnityEngine;

/// <summary>Base of every test: one scene per process, cleared before each test.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		FrameLoop.Clear();
	}

	/// <summary>The start scene as the example builds it.</summary>
	protected static MainRoot StartGame()
	{
		return StartScene.Build();
	}
}
