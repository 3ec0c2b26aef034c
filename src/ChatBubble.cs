using UnityEngine;

/// <summary>
/// One entry of the chat log: who said it (nickname) and whether it was us (isMine). Subclasses
/// show it on label; ours sit on the right.
/// </summary>
public abstract class ChatBubble : MonoBehaviour
{
	public UILabel label;
	protected bool isMine;
	protected string nickname;

	public virtual bool IsMine
	{
		get {	return isMine;	}
		set {	isMine = value;	}
	}

	public virtual string Nickname
	{
		get {	return nickname;	}
		set {	nickname = value;	}
	}
} // end of class ChatBubble
