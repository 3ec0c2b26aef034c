/*
 * Keeps a single bag page. Refresh throws away every BagItemFrame and makes one per entry of
 * MyInfo.Instance.MyBagItems under framesTable. RefreshInterface lets other code redraw the page
 * when it exists, and FindItemFrame looks up a cell by cname. Start draws the page once after
 * Awake has registered it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商城里的背包页：背包里每件道具一格（BagItemFrame）。只有一个，静态方法经由 Instance。
/// </summary>
public class BagSubPanel : MonoBehaviour
{
	private static BagSubPanel instance;
	public static BagSubPanel Instance
	{
		get { return instance; }
		private set
		{
			// Setting null never logs; only a second live instance does.
			if (instance != null && value != null)
			{
				Debug.LogError("more than 1 BagSubPanel instance now!");
			}
			instance = value;
		}
	}

	public GameObject itemFramePrefab;
	public UITable framesTable;

	private List<BagItemFrame> frames = new List<BagItemFrame>();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Refresh();
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// 没有背包页时什么都不做。
	/// </summary>
	public static void RefreshInterface()
	{
		// This is Unity's bool test, which is false for a destroyed panel too.
		if (Instance)
		{
			Instance.Refresh();
		}
	}

	/// <summary>
	/// 按背包重新摆所有格子。
	/// </summary>
	public void Refresh()
	{
		foreach (BagItemFrame f in frames)
		{
			Destroy(f.gameObject);
		}
		frames.Clear();
		foreach (Proto.Model.CBagItem item in MyInfo.Instance.MyBagItems)
		{
			GameObject go = Instantiate(itemFramePrefab) as GameObject;
			go.name = "Item " + item.cname;
			go.transform.parent = framesTable.transform;
			// The transform is reset after reparenting, so the frame starts at the table's origin
			// before Reposition lays it out.
			TransformHelper.ResetTransform(go.transform);
			BagItemFrame frame = go.GetComponent<BagItemFrame>();
			frame.cname = item.cname;
			frame.Refresh();
			frames.Add(frame);
		}
		// Reposition runs once, after all frames have been added.
		framesTable.Reposition();
	}

	/// <summary>
	/// 这件道具的格子，没有时 null。
	/// </summary>
	public BagItemFrame FindItemFrame(string cname)
	{
		// Returns the first frame with this name, or null. If the bag lists a name twice, both
		// frames exist but only the first is found.
		return frames.Find(f => f.cname == cname);
	}
}
