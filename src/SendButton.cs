/*
 * Preset chat button: setting Text shows it either as an emoticon sprite or as a label. Clicking
 * sends it as a text message to everyone at the table, then closes the chat sub panel.
 */
using UnityEngine;
using Proto.CUCmd;

public class SendButton : MonoBehaviour
{
	void OnSendBtnClick()
	{
		ChatEventManager.Instance.RequestSendTextMsg(new USendTextMsg(MyInfo.Username, GameEventManager.GetInTableUsernames(), Text));
		ChatPanel.Instance.HideLiaotianSubPanel();
	}

	string _text;
	public string Text
	{
		get {	return _text;	}
		set
		{
			_text = value;
			Refresh();
		}
	}

	public bool IsEmoticon
	{
		get {	return ChatPanel.GetIsEmoticon(_text);	}
	}

	public void Refresh()
	{
		if (IsEmoticon)
		{
			UISprite spr = transform.Find("Emoticon").gameObject.GetComponent<UISprite>();
			spr.spriteName = _text;
		}
		else
		{
			UILabel lbl = transform.Find("Text").gameObject.GetComponent<UILabel>();
			lbl.text = _text;
		}
	}
} // end of class SendButton
