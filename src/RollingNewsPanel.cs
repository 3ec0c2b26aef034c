using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The news bar: system news (and, in the enterprise build, what watchers say) rolls across it from
/// right to left, one piece after another in the order it came.
/// </summary>
public class RollingNewsPanel : MonoBehaviour
{
	private static RollingNewsPanel instance;
	public static RollingNewsPanel Instance
	{
		get {	return instance;	}
		private set
		{
			if (instance != null)
			{
				Debug.LogError("more than 1 RollingNewsPanel instance now!");
			}
			instance = value;
		}
	}

	public UILabel newsLabel;	// pivot Left, one line
	public float width = 600;	// 新闻栏可见宽度，以栏中心为原点
	public float speed = 100;	// 每秒滚动的距离

	Queue<string> queuedNews = new Queue<string>();
	bool isRolling;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Queues the news behind what is still to roll. Without a news bar it is only logged.
	/// </summary>
	public static void AddQueuedNews(string news)
	{
		if (Instance)
		{
			Instance.queuedNews.Enqueue(news);
		}
		else
		{
			Debug.Log("no RollingNewsPanel for news: " + news);
		}
	}

	void Update()
	{
		if (!isRolling)
		{
			if (queuedNews.Count > 0)
			{
				// 从栏的右端开始滚动
				newsLabel.text = queuedNews.Dequeue();
				newsLabel.transform.localPosition = new Vector3(width / 2, 0, newsLabel.transform.localPosition.z);
				isRolling = true;
			}
			return;
		}

		newsLabel.transform.localPosition -= new Vector3(speed * Time.deltaTime, 0, 0);
		// 整条新闻移出左端后结束
		if (newsLabel.transform.localPosition.x + newsLabel.relativeSize.x * newsLabel.transform.localScale.x < -width / 2)
		{
			newsLabel.text = string.Empty;
			isRolling = false;
		}
	}
} // end of class RollingNewsPanel
