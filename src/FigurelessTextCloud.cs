/*
 * Seatless variant of TextCloud that puts the sender's nickname before the phrase or emoticon.
 * ShowPhrase drops the emoticon and sizes the pad to a fixed width of 155, with its height taken
 * from the label. ShowEmoticon keeps the label for the nickname and uses a fixed 145 by 105 pad.
 */
using UnityEngine;
using Proto.GameUniversalCmd;

public class FigurelessTextCloud : TextCloud
{
	public void ShowPhrase(string nickname, string _text)
	{
		Destroy(emoticonSpr.gameObject);
		phraseLbl.maxLineCount = 5;
		phraseLbl.text = string.Format("{0}:{1}", nickname, _text);
		padSpr.transform.localScale = new Vector3(155, phraseLbl.relativeSize.y * phraseLbl.transform.localScale.y + 32, 0);
		phraseLbl.enabled = true;
		StartCoroutine(HideSmoothly(2, 1));
	}

	public void ShowEmoticon(string nickname, string emoticonName)
	{
		emoticonSpr.spriteName = emoticonName;
		phraseLbl.maxLineCount = 1;
		phraseLbl.text = nickname+":";
		phraseLbl.enabled = true;
		padSpr.transform.localScale = new Vector3(145, 105, 0);
		emoticonSpr.enabled = true;
		StartCoroutine(HideSmoothly(2, 0.5f));
	}
} // end of class FigurelessTextCloud
