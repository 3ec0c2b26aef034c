using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects through the AudioSource on its object. The clips are set on the
/// scene object, as the inspector would.
/// </summary>
public class AudioManager : MonoBehaviour
{
	static AudioManager instance;
	public static AudioManager Instance
	{
		get
		{
			return instance;
		}
		private set
		{
			if (instance != null)
			{
				Debug.LogError("more than 1 AudioManager instance now!");
			}
			instance = value;
		}
	}

	public AudioClip 发牌;
	public AudioClip 捡东西;
	public AudioClip 气泡冒出;
	public AudioClip 礼物炸开;
	public AudioClip 胜利欢呼;
	public AudioClip feiji;
	public AudioClip tonghuashun;
	public AudioClip pleaseChupai;
	public AudioClip hurryChupai;

	AudioSource source;
	// Each PlayCycling takes a new number; an older cycle sees the change and stops.
	int cycleId;

	void Awake()
	{
		Instance = this;
		source = GetComponent<AudioSource>();
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Plays the clip once over whatever is playing. Does nothing without an AudioManager.
	/// </summary>
	public static void PlayOneShot(AudioClip clip)
	{
		if (Instance && clip != null)
		{
			Instance.source.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Plays the clip `times` times, each as the last one ends. A new call replaces a cycle that is
	/// still running.
	/// </summary>
	public static void PlayCycling(AudioClip clip, int times)
	{
		if (Instance && clip != null)
		{
			Instance.StartCoroutine(Instance.Cycle(clip, times, ++Instance.cycleId));
		}
	}

	IEnumerator Cycle(AudioClip clip, int times, int id)
	{
		for (int i = 0; i < times && id == cycleId; i++)
		{
			source.PlayOneShot(clip);
			yield return new WaitForSeconds(clip.length);
		}
	}
}
