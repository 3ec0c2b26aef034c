using UnityEngine;
using System.Collections;

public class InGameEffect : MonoBehaviour
{

	private static InGameEffect instance = null;
	public static InGameEffect Instance {
		get {
			return InGameEffect.instance;
		}
		private set {
			// Logs an error but still replaces the stored instance.
			if (InGameEffect.instance != null) { Debug.LogError("more than 1 InGameEffect instance now!"); }
			InGameEffect.instance = value;
		}
	}

	public Transform shakedCamera;
	private UISpriteAnimation sprAnim;
	private int shakes;				// shakes running now
	private Vector3 shakeOrigin;	// where the shaken transform rested before the first of them
	public GameObject tonghuashunPrefab;

	// Use this for initialization
	void Awake ()
	{
		Instance = this;
		shakedCamera = UICamera.FindCameraForLayer(gameObject.layer).transform;
		sprAnim = GetComponent<UISpriteAnimation>();
	}

	public void Reset ()
	{
		gameObject.SetActive(false);
	}

	public void PlayFrameAnimation (string prefix)
	{
		transform.localPosition = new Vector3(0f, -178f, -70f);
		sprAnim.loop = false;
		sprAnim.namePrefix = prefix;
		sprAnim.GetComponent<UISprite>().spriteName = prefix + "01";
		sprAnim.Reset();
	}
    public void PlayAirplaneEffect()
    {
        transform.localPosition = new Vector3(540, -113, -70);
        gameObject.SetActive(true);
        sprAnim.loop = true;
        sprAnim.namePrefix = "plane_";
        sprAnim.Reset();
        AudioManager.PlayOneShot(AudioManager.Instance.feiji);
        // Drops a pending move from an earlier call so only one loop moves the plane.
        CancelInvoke("MoveLeft");
        Invoke("MoveLeft", Time.deltaTime);
    }
    private void MoveLeft()
    {
        // Moves 960 units per second: from x = 540 to -540 takes about 1080 / 960 ≈ 1.1 s.
        transform.localPosition += new Vector3(-960 * Time.deltaTime, 0, 0);
        if (transform.localPosition.x > -540)
        {
            Invoke("MoveLeft", Time.deltaTime);
        }
        else
        {
            transform.localPosition = new Vector3(0f, -178f, -70f);
            sprAnim.loop = false;
            // A running shake hides the effect when it ends.
            if (shakes == 0) { gameObject.SetActive(false); }
        }
    }

    public void PlayTonghuashun ()
	{

		GameObject tonghuashun = Instantiate(tonghuashunPrefab) as GameObject;
		tonghuashun.transform.parent = CardPool.Instance.transform;
		tonghuashun.transform.localPosition = new Vector3(0f, 0f, -70f);
		tonghuashun.transform.localScale = Vector3.one;
        AudioManager.PlayOneShot(AudioManager.Instance.tonghuashun);
		Destroy(tonghuashun, 3f);
	}

	/// <param name="tran">震动的物体</param>
	/// <param name="initAmp">初始振幅</param>
	/// <param name="period">震荡周期</param>
	/// <param name="time">持续时间</param>
	/// <param name="delay">延时</param>
	public static void ShakeTransform(Transform tran, float initAmp, float period, float time, float delay)
	{
		// Coroutines only run on an active object, so activate it first.
		Instance.gameObject.SetActive(true);
		Instance.StartCoroutine(Instance.ShakeTransformCoroutine(tran, initAmp, period, time, delay));
	}
	private IEnumerator ShakeTransformCoroutine(Transform tran, float initAmp, float period, float time, float delay)
	{
		// 等待延时
		yield return new WaitForSeconds(delay);
		// 关闭所有Anchor
		UIAnchor[] anchors = tran.GetComponentsInChildren<UIAnchor>();
		// Disabled so anchors don't reposition the transform while it shakes.
		foreach (UIAnchor anchor in anchors) { anchor.enabled = false; }
		// 记录原坐标
		Vector3 oriPos = tran.localPosition;
		// Only the first of overlapping shakes finds the transform at rest; the others take its origin.
		if (shakes++ == 0) { shakeOrigin = oriPos; } else { oriPos = shakeOrigin; }
		float t = 0f;
		while (t < time)
		{
			// 设定坐标
			tran.localPosition = oriPos + initAmp * (1 - t / time) * Mathf.Sin(2 * Mathf.PI / period * t) * new Vector3(0.7f, 0.7f, 0f);
			// 下一帧继续
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
		// 重置坐标
		tran.localPosition = oriPos;
		// The last shake to end restores the anchors and hides the effect.
		if (--shakes > 0) { yield break; }
		// 恢复所有Anchor
		foreach (UIAnchor anchor in anchors) { anchor.enabled = true; }
		yield return new WaitForEndOfFrame();
		if (shakes == 0) { gameObject.SetActive(false); }
	}

	void OnDisable()
	{
		// Going inactive stops every shake still running.
		shakes = 0;
	}
}
