using UnityEngine;

/// <summary>
/// The background music: the looping AudioSource on its object, started at Setting.MusicVolume.
/// </summary>
public class MusicManager : MonoBehaviour
{
	static MusicManager instance;
	public static MusicManager Instance
	{
		get
		{
			return instance;
		}
		private set
		{
			if (instance != null)
			{
				Debug.LogError("more than 1 MusicManager instance now!");
			}
			instance = value;
		}
	}

	AudioSource source;

	void Awake()
	{
		Instance = this;
		source = GetComponent<AudioSource>();
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
		}
	}

	void Start()
	{
		TurnSound(Setting.MusicVolume);
		if (source.clip != null && !source.isPlaying)
		{
			source.loop = true;
			source.Play();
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
	/// Sets the music's volume (0 to 1).
	/// </summary>
	public void TurnSound(float volume)
	{
		source.volume = Mathf.Clamp01(volume);
	}
}
