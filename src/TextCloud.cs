/*
 * Short-lived chat cloud shown over a seat. Start plays a one-shot sound, and ShowPhrase or
 * ShowEmoticon destroys the unused child and sizes the pad. HideSmoothly then drifts the cloud,
 * fades it and destroys it.
 */
using UnityEngine;
using System.Collections;
using Proto.GameUniversalCmd;

public class TextCloud : ChatCloud
{
	public UISprite padSpr;
	public UILabel phraseLbl;
	public UISprite emoticonSpr;
	float oriPadClrA;

	protected void Start()
	{	
		AudioManager.PlayOneShot(AudioManager.Instance.气泡冒出);
	}
	
	public void ShowPhrase(string _text)
	{
		Destroy(emoticonSpr.gameObject);
		
		phraseLbl.text = _text;
		padSpr.spriteName = "cloud-phrase";
		// The pad is the label's scaled size plus 20 of padding in width and 32 in height.
		padSpr.transform.localScale = new Vector3(phraseLbl.relativeSize.x * phraseLbl.transform.localScale.x + 20, phraseLbl.relativeSize.y * phraseLbl.transform.localScale.y + 32, 0);
		phraseLbl.enabled = true;
		StartCoroutine(HideSmoothly(2, 1));
	}
	
	public void ShowEmoticon(string emoticonName)
	{
		Destroy(phraseLbl.gameObject);

		emoticonSpr.spriteName = emoticonName;
		padSpr.spriteName = "cloud-emoticon";
		padSpr.MakePixelPerfect();
		padSpr.transform.localScale = new Vector3(padSpr.sprite.outer.width, padSpr.sprite.outer.height, 0);
		emoticonSpr.enabled = true;
		StartCoroutine(HideSmoothly(2, 0.5f));
	}

	/// <summary>
	/// Moves along local z at 10 units per second for showTime, then fades over hideTime while
	/// still moving, then destroys the cloud. With hideTime 1, at t 0.25 the pad is at 75% of its
	/// original alpha.
	/// </summary>
	protected IEnumerator HideSmoothly(float showTime, float hideTime)
	{
		// 记住最初始的padSpr alpha值
		oriPadClrA = padSpr.color.a;
		
		// 先上升一段距离，之后再淡出.
		for (float t = 0; t < showTime; t += Time.deltaTime)
		{
			transform.localPosition += new Vector3(0, 0, 10 * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		
		for (float t = 0; t < hideTime; t += Time.deltaTime)
		{
			padSpr.color = VectorHelper.SetAlpha(padSpr.color, oriPadClrA * (1 - t / hideTime));
			// ShowPhrase or ShowEmoticon destroyed one of these two children, so each is checked
			// before use.
			if (phraseLbl)	phraseLbl.color = VectorHelper.SetAlpha(phraseLbl.color, 1 - t / hideTime);
			if (emoticonSpr)	emoticonSpr.color = VectorHelper.SetAlpha(emoticonSpr.color, 1 - t / hideTime);
			transform.localPosition += new Vector3(0, 0, 10 * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		
		Destroy(gameObject);
	}
} // end of class TextCloud
