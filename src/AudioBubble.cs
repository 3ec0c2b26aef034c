using UnityEngine;

/// <summary>
/// A voice message in the chat log: the label shows who spoke and how many seconds; a click plays
/// it again through the AudioSource on this object.
/// </summary>
public class AudioBubble : ChatBubble
{
	AudioClip clip;
	/// 聊天框中的语音
	public AudioClip audioClip
	{
		get {	return clip;	}
		set
		{
			clip = value;
			RefreshLabel();
		}
	}

	/// <summary>
	/// Ours sit on the right in green, as in TextBubble.
	/// </summary>
	public override bool IsMine
	{
		get {	return isMine;	}
		set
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
			RefreshLabel();
		}
	}

	public override string Nickname
	{
		get {	return nickname;	}
		set
		{
			nickname = value;
			RefreshLabel();
		}
	}

	/// <summary>
	/// "nickname:3\"" for others, "3\":nickname" for ours; the length is rounded up to whole seconds.
	/// </summary>
	void RefreshLabel()
	{
		string seconds = (clip == null ? 0 : Mathf.CeilToInt(clip.length)) + "\"";
		label.text = isMine ? seconds + ":" + nickname : nickname + ":" + seconds;
	}

	// btn: 重播
	void OnPlayBtnClick()
	{
		if (clip == null)
		{
			return;
		}
		audio.clip = clip;
		audio.Play();
	}

	public void Stop()
	{
		audio.Stop();
	}
} // end of class AudioBubble
