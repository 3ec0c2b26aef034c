using UnityEngine;

/// <summary>
/// The photo the player may post with a Weibo status (UpdateStatusPanel): where the file lies for
/// the upload, and the same file as the WWW reads it (paths differ on some platforms, e.g. Windows
/// Phone). Both are empty while there is no photo.
/// </summary>
public class PhotoManager : MonoBehaviour
{
	private static PhotoManager instance;
	public static PhotoManager Instance {
		get {
			return instance;
		}
		private set {
			if (instance != null) {
				Debug.LogError("more than 1 PhotoManager instance now!");
			}
			instance = value;
		}
	}

	/// <summary>
	/// The photo's file path handed to the Weibo SDK; empty when there is no photo.
	/// </summary>
	public string curPhotoUploadAddr = string.Empty;

	/// <summary>
	/// The same photo's path as read through WWW (a "file://" prefix is put in front of it).
	/// </summary>
	public string curPhotoWWWAddr = string.Empty;

	void Awake() {
		Instance = this;
	}
}
