/*
 * Chat log entry for a text message or emoticon, laid out by sender. IsMine places the label
 * right-aligned and green at x 482 for my messages, and left-aligned and white at x 4 for others.
 * Text then builds the label with the nickname on the outer side, so IsMine and Nickname must be
 * set first. Each setter acts only when the value changes.
 */
using UnityEngine;

public class TextBubble : ChatBubble
{
	public UISprite emoticonSprite;

	string text;
	/// 聊天框中的文本内容
	public string Text
	{
		get { return text;	}
		set
		{
			if (text != value)
			{
				text = value;
				if (ChatPanel.GetIsEmoticon(text))
				{
					// 设置emoticon的精灵
					emoticonSprite.spriteName = text;

					// 使文本标签中的文字不自动换行
					label.lineWidth = 0;

					// 设置一下文字label 和 emoticon标签的相对位置
					if (isMine)
					{
						label.text = ":" + nickname;
						emoticonSprite.pivot = UIWidget.Pivot.Right;
						// The emoticon sits 5 units beyond the label's scaled width, to the left
						// of it for my messages and to the right of it for others.
						emoticonSprite.transform.localPosition = label.transform.localPosition - new Vector3(label.relativeSize.x * label.transform.localScale.x + 5, 0, 0);
					}
					else
					{
						label.text = nickname+":";
						emoticonSprite.pivot = UIWidget.Pivot.Left;
						emoticonSprite.transform.localPosition = label.transform.localPosition + new Vector3(label.relativeSize.x * label.transform.localScale.x + 5, 0, 0);
					}
				}
				else
				{
					Destroy(emoticonSprite.gameObject);

					// 设置文本标签中的内容
					if (isMine)
					{
						// 如果是我发送的，要把自己的昵称也放进去
						label.text = text + ":" + nickname;
					}
					else
					{
						// 如果是对方发来的，则将昵称也放进去
						label.text = nickname + ":" + text;
					}
				}
			}
		}
	}

	public override bool IsMine
	{
		get{	return isMine; }
		set
		{
			if (isMine != value)
			{
				isMine = value;
				if (isMine)
				{
					label.transform.localPosition = new Vector3(482, 0, 0);
					label.color = Color.green;
					label.pivot = UIWidget.Pivot.Right;
				}
				else
				{
					label.transform.localPosition = new Vector3(4, 0, 0);
					label.color = Color.white;
					label.pivot = UIWidget.Pivot.Left;
				}
			}
		}
	}

	public override string Nickname
	{
		get{	return nickname;}
		set
		{
			if (nickname != value)
			{
				nickname = value;
				if (isMine)
				{
					label.text = text + ":" + nickname;
				}
				else
				{
					label.text = nickname + ":" + text;
				}
			}
		}
	}
} // end of class TextBubble
