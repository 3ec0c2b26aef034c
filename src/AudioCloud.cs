using UnityEngine;
using System.Collections;

/// <summary>
/// The cloud that pops up at a seat while a voice message plays, through the AudioSource on this
/// object. It stays while the voice lasts, then fades out and destroys itself.
/// </summary>
public class AudioCloud : ChatCloud
{
	public UISprite padSpr;

	public void StartPlaying(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
		StartCoroutine(HideSmoothly(clip.length, 0.5f));
	}

	/// <summary>
	/// Waits showTime, then fades the pad linearly over hideTime (from its starting alpha, not
	/// from 1) and destroys the cloud.
	/// </summary>
	protected IEnumerator HideSmoothly(float showTime, float hideTime)
	{
		// 记住最初始的padSpr alpha值
		float oriPadClrA = padSpr.color.a;

		yield return new WaitForSeconds(showTime);

		for (float t = 0; t < hideTime; t += Time.deltaTime)
		{
			padSpr.color = VectorHelper.SetAlpha(padSpr.color, oriPadClrA * (1 - t / hideTime));
			yield return new WaitForEndOfFrame();
		}

		Destroy(gameObject);
	}
} // end of class AudioCloud
