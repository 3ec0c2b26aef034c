// Stands in for NGUI 2.x UILabel. Text is measured with a fixed advance: every character is one unit
// wide and every line one unit high (the label's localScale is its font size in pixels). A line wraps
// when it would pass lineWidth pixels, and at each '\n'; maxLineCount cuts off the lines after it.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mLineWidth = 0;
	[SerializeField] int mMaxLineCount = 0;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>
	/// Wrapping width in pixels; 0 means no wrapping.
	/// </summary>
	public int lineWidth
	{
		get { return mLineWidth; }
		set { mLineWidth = value; }
	}

	/// <summary>
	/// Lines kept at most; 0 means no limit.
	/// </summary>
	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { mMaxLineCount = value; }
	}

	/// <summary>
	/// The text laid out: width of the longest line and the line count, in font-size units.
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			List<string> lines = ProcessText();
			int widest = 0;
			foreach (string line in lines) widest = System.Math.Max(widest, line.Length);
			return new Vector2(widest, System.Math.Max(lines.Count, 1));
		}
	}

	List<string> ProcessText ()
	{
		List<string> lines = new List<string>();
		float size = Mathf.Abs(transform.localScale.x);
		int perLine = (mLineWidth > 0 && size > 0f) ? System.Math.Max(1, (int)(mLineWidth / size)) : int.MaxValue;

		foreach (string paragraph in mText.Split('\n'))
		{
			string rest = paragraph;
			while (rest.Length > perLine)
			{
				lines.Add(rest.Substring(0, perLine));
				rest = rest.Substring(perLine);
			}
			lines.Add(rest);
		}
		if (mMaxLineCount > 0 && lines.Count > mMaxLineCount)
		{
			lines.RemoveRange(mMaxLineCount, lines.Count - mMaxLineCount);
		}
		return lines;
	}
}
