using UnityEngine;
using System.Collections;

/// <summary>
/// The cloud that pops up at a seat while a voice message plays, through the AudioSource on this
/// object. It stays while the voice lasts, then fades out and destroys itself.
/// </summary>
public class AudioCloud : ChatCloud
{
	public UISprite padSpr;
	/// <summary>
	/// The fade scales the pad from this starting alpha, not from 1.
	/// </summary>
	float oriPadClrA;

	public void StartPlaying(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
		StartCoroutine(HideSmoothly(clip.length, 0.5f));
	}

	/// <summary>
	/// Waits showTime, then fades the pad linearly over hideTime and destroys the cloud.
	/// </summary>
	protected IEnumerator HideSmoothly(float showTime, float hideTime)
	{
		// 记住最初始的padSpr alpha值
		oriPadClrA = padSpr.color.a;

		yield return new WaitForSeconds(showTime);

		for (float t = 0; t < hideTime; t += Time.deltaTime)
		{
			padSpr.color = VectorHelper.SetAlpha(padSpr.color, oriPadClrA * (1 - t / hideTime));
			yield return new WaitForEndOfFrame();
		}

		Destroy(gameObject);
	}
} // end of class AudioCloud
