// The host's part: what the start scene's UI root holds besides ForegroundUI (ToastPanel, the
// loading mask, the sound managers) and the prefabs they load, registered the way the host loads
// the Resources folder.
using System.Reflection;
using UnityEngine;
using static SceneParts;

public static class ForegroundScene {
	public const string ToastPath = "Prefabs/ForegroundUI/Toast";
	public const string ErrorToastPath = "Prefabs/ForegroundUI/Toast-Error";
	public const string ClockPath = "Prefabs/ForegroundUI/Panel-UniversalClock";
	/// <summary>Font size of the toast text: its label's scale.</summary>
	public const float ToastFontSize = 20;
	/// <summary>How long a toast takes to fade out, and the loading mask to fade in or out.</summary>
	public const float FadeTime = 0.5f;

	public static void Build(ForegroundUI foreground) {
		GameObject ui = foreground.gameObject;
		foreground.universalClockPrefab = Resources.NewPrefab(ClockPath);
		UniversalClock clock = foreground.universalClockPrefab.AddComponent<UniversalClock>();
		clock.lblTimer = Widget<UILabel>(clock.gameObject, "Label-Timer", new Vector3(30, 30, 1));
		clock.lblTimer.gameObject.SetActive(false);

		ToastPanel toasts = Child(ui, "ToastPanel").AddComponent<ToastPanel>();
		toasts.toastRespawnParent = toasts.transform;
		toasts.toastPrefab = Toast(ToastPath, new Color(0.2f, 0.2f, 0.2f));
		toasts.toastErrorPrefab = Toast(ErrorToastPath, new Color(0.6f, 0.1f, 0.1f));

		GameObject mask = Child(ui, "Panel-LoadingMask");
		LoadingMaskPanel loading = mask.AddComponent<LoadingMaskPanel>();
		loading.inputMaskCldr = mask.AddComponent<BoxCollider>();
		((BoxCollider)loading.inputMaskCldr).size = new Vector3(960, 640, 1);
		loading.uiBtnTwn = Fader(mask, Widget<UISprite>(mask, "Sprite-Mask", new Vector3(960, 640, 1)), new Color(0, 0, 0, 0), new Color(0, 0, 0, 0.5f));

		// The sound assets: silent clips under the names the inspector would hold.
		AudioManager sound = new GameObject("AudioManager").AddComponent<AudioManager>();
		foreach (FieldInfo f in typeof(AudioManager).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, AudioClip.Create(f.Name, 22050, 1, 44100, false, false));
		GameObject music = new GameObject("MusicManager");
		music.AddComponent<AudioSource>().clip = AudioClip.Create("bgm", 44100 * 60, 1, 44100, false, false);
		music.AddComponent<MusicManager>();
	}

	/// <summary>A toast: its text and a frame, both fading out when its button tween plays, which
	/// then tells the toast it has hidden.</summary>
	static GameObject Toast(string path, Color frameColor) {
		GameObject root = Resources.NewPrefab(path);
		root.transform.localPosition = new Vector3(0, -200, 0);
		Toast toast = root.AddComponent<Toast>();
		toast.toastLabel = Widget<UILabel>(root, "Label", new Vector3(ToastFontSize, ToastFontSize, 1));
		toast.toastFrame = Widget<UISlicedSprite>(root, "Frame", Vector3.one);
		toast.toastFrame.color = frameColor;
		toast.uiBtnTwn = Fader(root, toast.toastLabel, Color.white, new Color(1, 1, 1, 0));
		Fader(root, toast.toastFrame, frameColor, new Color(frameColor.r, frameColor.g, frameColor.b, 0));
		toast.uiBtnTwn.eventReceiver = root;
		toast.uiBtnTwn.callWhenFinished = "_ToastHided";
		return root;
	}

	/// <summary>Gives the widget a colour tween from `from` to `to`, played by the root's button
	/// tween (added once, playing all tweens under the root).</summary>
	static UIButtonTween Fader(GameObject root, UIWidget widget, Color from, Color to) {
		TweenColor tween = widget.gameObject.AddComponent<TweenColor>();
		tween.from = from;
		tween.to = to;
		tween.duration = FadeTime;
		tween.enabled = false;
		UIButtonTween play = root.GetComponent<UIButtonTween>();
		if (play == null) {
			play = root.AddComponent<UIButtonTween>();
			play.trigger = UIButtonTween.Trigger.None;
			play.includeChildren = true;
		}
		return play;
	}
}
