/*
 * Checks startup and the temporary-panel lifecycle. StartGame sets the singletons, and FrameLoop
 * advances Time by fixed steps. A closed temporary panel is destroyed at the end of its frame and
 * its assets are unloaded half a second later. ForegroundUI.ShowPanel places copies of a prefab
 * under the respawn transform, and Clear destroys them after a given delay.
 */
using UnityEngine;
using Xunit;

/// <summary>The start, temporary panels and ForegroundUI.</summary>
public class StartTests : SceneTest
{
	/// <summary>A temporary panel as a test-made prefab holds it; counts its Awake calls.</summary>
	class TestPanel : BaseTempSingletonPanel
	{
		/// <summary>
		/// Counts Awake on this instance only, so a prefab that is never woken stays at 0 while
		/// each copy counts its own.
		/// </summary>
		public int awakes;
		void Awake() { awakes++; }
	}

	[Fact]
	public void StartSetsInstancesAndFramesMoveTime()
	{
		MainRoot root = StartGame();
		Assert.Same(root, MainRoot.Instance);
		Assert.NotNull(ForegroundUI.Instance.respawnTra);
		// Ten frames of 0.1 s give frameCount 10 and time 1.
		FrameLoop.Run(1f, 0.1f);
		Assert.Equal(10, Time.frameCount);
		Assert.Equal(1f, Time.time, 3);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ClosedPanelIsDestroyedAtFrameEndAndAssetsFreedHalfASecondLater()
	{
		StartGame();
		GameObject panel = new GameObject("Panel-Test");
		panel.AddComponent<TestPanel>();
		// One frame lets the new panel start before it is closed.
		FrameLoop.Step(0.1f);

		panel.SendMessage("OnCloseBtnClick");
		// Closing only marks the panel; it is still alive until the frame ends.
		Assert.True(panel);
		FrameLoop.Step(0.1f);
		Assert.False(panel);
		float goneAt = Time.time;

		// After 0.4 s nothing has been unloaded, and by 0.6 s exactly one unload has happened, at
		// goneAt + 0.5.
		FrameLoop.Run(0.4f, 0.1f);
		Assert.Empty(Resources.UnloadTimes);
		FrameLoop.Run(0.2f, 0.1f);
		Assert.Equal(goneAt + 0.5f, Assert.Single(Resources.UnloadTimes), 3);
	}

	[Fact]
	public void ShowPanelPlacesCopyUnderRespawnAndClearUnloadsAfterTheGivenDelay()
	{
		StartGame();
		GameObject prefab = Resources.NewPrefab("Prefabs/ForegroundUI/Panel-Test");
		prefab.transform.localPosition = new Vector3(10, 20, 0);
		new GameObject("Frame").transform.parent = prefab.transform;
		prefab.AddComponent<TestPanel>();
		Transform respawn = ForegroundUI.Instance.respawnTra;

		GameObject a = ForegroundUI.Instance.ShowPanel(prefab);
		GameObject b = ForegroundUI.Instance.ShowPanel(prefab);
		Assert.Same(respawn, a.transform.parent);
		Assert.Equal(new Vector3(10, 20, 0), a.transform.localPosition);
		// The copy's children take the respawn object's layer.
		Assert.Equal(respawn.gameObject.layer, a.transform.Find("Frame").gameObject.layer);
		Assert.Equal(1, a.GetComponent<TestPanel>().awakes);
		Assert.Equal(0, prefab.GetComponent<TestPanel>().awakes);

		// A delay of 1: at 0.9 s both copies are still alive, and by 1.1 s both are gone while the
		// prefab itself is kept.
		ForegroundUI.Instance.Clear(1);
		FrameLoop.Run(0.9f, 0.1f);
		Assert.True(a && b);
		FrameLoop.Run(0.2f, 0.1f);
		Assert.False(a || b);
		Assert.True(prefab);

		GameObject c = ForegroundUI.Instance.ShowPanel(prefab);
		// With no argument the delay is short enough that the copy is gone within 0.2 s.
		ForegroundUI.Instance.Clear();
		FrameLoop.Run(0.2f, 0.1f);
		Assert.False(c);
	}
}
