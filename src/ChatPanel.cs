/*
 * Drives the chat UI as a single panel. It lays itself out by game state, records voice clips from
 * the microphone, and shows incoming and outgoing messages in two ways: as bubbles in a scrolling
 * chat log, and as short-lived clouds over player seats or in a seatless area. The static
 * Interface wrappers forward to Instance and do nothing while no panel exists, so other code can
 * call them at any time. A recording runs from OnYuyinBtnDown to FinishRecording, which trims,
 * normalizes, encodes and starts sending the clip, then keeps it in bufferClip until
 * SendAudioSucceed shows it. chatBubbles tracks every log entry so Clear and StopAllAudioBubbles
 * can reach them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Proto.GameUniversalCmd;
using Proto.CUCmd;
using UnitySpeex;

public class ChatPanel : MonoBehaviour
{
	/// <summary>
	/// Sample rate in Hz for both the microphone recording and the trimmed clip; one second of
	/// audio is 8000 samples.
	/// </summary>
	const int MAX_FREQ = 8000;
	private static ChatPanel instance;
	public Transform sendBoxParent;
	public Transform chatlogFrame;
	public UIAnchor myAnchor;
	public UISlider recordBar;
	public UIButtonTween recordBarTween;
	/// <summary>
	/// Microphone buffer of the current recording, filled by Microphone.Start.
	/// </summary>
	private AudioClip curClip;
	/// <summary>
	/// Holds the start time while recording; FinishRecording then replaces it with the elapsed
	/// seconds, capped at 10.
	/// </summary>
	private float recordLength;
	/// <summary>
	/// Last recorded clip, kept until SendAudioSucceed displays it.
	/// </summary>
	private AudioClip bufferClip;
	public UIDraggablePanel dragPanel;
	public UITable chatLogTable;
	public List<ChatBubble> chatBubbles; //保存ChatBubble的脚本 in chatlogFrame
	public GameObject textBubblePrefab;
	public GameObject audioBubblePrefab;

	public Transform showhideParent;
	public GameObject popupTextBubblePrefab;
	public GameObject popupAudioBubblePrefab;
	
	public GameObject figurelessTextCloudPrefab;
	public GameObject figurelessAudioCloudPrefab;
	
	public Transform cloudParent;	// 在锅中摆放的聊天气泡要放在该component的子节点位置
	public Transform figurelessCloudParent;

	/// <summary>
	/// windCloudPositions is indexed by wind ID in the wind sub panel; ingameCloudPositions is
	/// indexed by the figure ID from GameEventManager.WindID2FigID while playing.
	/// </summary>
	public Vector3[] windCloudPositions;
	public Vector3[] ingameCloudPositions;

	/// <summary>
	/// Atlas that decides which bracketed texts count as emoticons.
	/// </summary>
	public UIAtlas emoticonAtlas;

	public static ChatPanel Instance
	{
		get {	return instance;	}
		// A second Awake logs an error but still replaces the earlier instance.
		private set
		{
			if (instance != null)
			{
				Debug.LogError("more than 1 ChatPanel instance now!");
			}
			instance = value;
		}
	}
	
	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// While playing, game input is disabled before the chat sub panel opens.
	/// </summary>
	public void ShowLiaotianSubPanel()
	{
		if (StateManager.State is StateManager.Playing)
		{
			GameUI.DisableInputInterface();
		}
		LiaotianSubPanel.Instance.Activate();
	}

	public void HideLiaotianSubPanel()
	{
		LiaotianSubPanel.Instance.Deactivate();
	}
	
	/// <summary>
	/// Stops playback of every audio bubble in the chat log; text bubbles are skipped.
	/// </summary>
	public void StopAllAudioBubbles()
	{
		foreach (ChatBubble chatBubble in chatBubbles)
		{
			if (chatBubble is AudioBubble)
			{
				((AudioBubble)chatBubble).Stop();
			}
		}
	}

	/// <summary>
	/// Closes the chat sub panel and rearranges the panel. While playing, it anchors to the bottom,
	/// puts the send box on the left and the log on the right, and raises the clouds and sub panel
	/// to y 320. In any other state it centers the panel, swaps the two sides and puts the clouds
	/// at y 0.
	/// </summary>
	public void Reset()
	{
		LiaotianSubPanel.Instance.Reset();
		HideLiaotianSubPanel();

		// connected时有可能MyInfo还没完成初始化 这时调用此方法会导致NullReferenceException
		if (MyInfo.Instance != null)	RefreshYuyinBtns();
		
		if (StateManager.State is StateManager.Playing)
		{
			myAnchor.side = UIAnchor.Side.Bottom;
			sendBoxParent.localPosition = new Vector3(-282, -100, 0);
			chatlogFrame.localPosition = new Vector3(185, 23, 0);
			
			cloudParent.localPosition = new Vector3(0, 320, cloudParent.localPosition.z);
			LiaotianSubPanel.Instance.transform.localPosition = new Vector3(0, 320, LiaotianSubPanel.Instance.transform.localPosition.z);
		}
		else
		{
			myAnchor.side = UIAnchor.Side.Center;
			sendBoxParent.localPosition = new Vector3(269, 18, 0);
			chatlogFrame.localPosition = new Vector3(-203, 23, 0);
			
			cloudParent.localPosition = new Vector3(0, 0, cloudParent.localPosition.z);
			LiaotianSubPanel.Instance.transform.localPosition = new Vector3(0, 0, LiaotianSubPanel.Instance.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Coroutine for pressing the voice button. Without a speaker item it opens the buy panel and
	/// stops. Otherwise it starts a recording into a 10-second buffer, schedules FinishRecording at
	/// the 10-second limit and fills the record bar over 10 seconds of frame time.
	/// </summary>
	IEnumerator OnYuyinBtnDown()
	{
		Debug.Log("OnYuyinBtnDown");

		// 先判断是否已经有足够的喇叭
		if (MyInfo.Instance.GetItemCount("speaker") <= 0)
		{
			RefreshYuyinBtns(0);
			BuyPanel.Load(Commodity.GetCommodityByName("speaker"));
			yield break;
		}
		
		// Outside play, or when only watching, background music drops to a tenth of the set volume
		// while recording; FinishRecording restores it.
		if (!(StateManager.State is StateManager.Playing) || GameEventManager.IsWatcher)		MusicManager.Instance.TurnSound(Setting.MusicVolume * 0.1f);

		// 录制最长10秒
		curClip = Microphone.Start(string.Empty, false, 10, MAX_FREQ);
		Invoke("FinishRecording", 10f);
		
		// Real time is used so the measured length ignores the time scale.
		recordLength = Time.realtimeSinceStartup;
		
		recordBarTween.Play(true);
		// The bar keeps filling for the full 10 seconds whenever the recording ends, then resets
		// to zero.
		for (float t = 0; t < 10f; t += Time.deltaTime)
		{
			recordBar.sliderValue = t / 10f;
			yield return new WaitForEndOfFrame();
		}
		recordBar.sliderValue = 0;
	}

	void OnYuyinBtnUp()
	{
		// Recording stops half a second after release, so the tail right after release is still
		// captured.
		Invoke("FinishRecording", 0.5f);
	}

	/// <summary>
	/// Runs through Invoke, either at the 10-second limit or half a second after the button is
	/// released.
	/// </summary>
	void FinishRecording()
	{
		if (!(StateManager.State is StateManager.Playing) || GameEventManager.IsWatcher)		MusicManager.Instance.TurnSound(Setting.MusicVolume);
		
		recordLength = Time.realtimeSinceStartup - recordLength;
		if (recordLength > 10)
		{
			recordLength = 10;
		}
		// Cancels every pending Invoke on this component, so whichever of the two scheduled calls
		// runs first also removes the other.
		CancelInvoke();
		
		// A repeated call after the microphone has stopped sends nothing.
		if (Microphone.IsRecording(string.Empty))
		{
			recordBarTween.Play(false);
			Microphone.End(string.Empty);
			
			// 截取录音段
			float[] rawSamples = new float[curClip.samples * curClip.channels];
			curClip.GetData(rawSamples, 0);
			// Number of samples actually recorded; for example, 3.2 seconds gives 25600 samples.
			// The 10-second cap keeps it within the 80000-sample buffer.
			int length = (int)(recordLength * MAX_FREQ);
			float[] recordedSamples = new float[length];
			// Floor for the peak, so a near-silent clip is amplified at most 100 times.
			float maxValue = 0.01f;
			for (int i = 0; i < recordedSamples.Length; i++)
			{
				// Takes only the first channel from the interleaved data, so the result is mono.
				recordedSamples[i] = rawSamples[i * curClip.channels];
				if (Mathf.Abs(recordedSamples[i]) > maxValue)
					maxValue = Mathf.Abs(recordedSamples[i]);
			}
			// 标准化
			for (int i = 0; i < recordedSamples.Length; i++)
			{
				// Scales the clip so the loudest sample reaches 1; with a peak of 0.5, every
				// sample doubles.
				recordedSamples[i] = recordedSamples[i] / maxValue;
			}
			// 修正clip长度及采样数
			AudioClip clip = AudioClip.Create(string.Empty + chatBubbles.Count + " My Audio " + recordLength + "s", length, 1, MAX_FREQ, false, false);
			clip.SetData(recordedSamples, 0);
			Debug.Log("录音完毕:len=" + clip.length + "samples=" + clip.samples + ",channels=" + clip.channels + "freg=" + clip.frequency);
			
			// 保存录音文件 ( 即 Speex 编码 )
			ClipEncoder encoder = new ClipEncoder(clip);
			// Recipients are the other players at the table. When there are none, a toast warns
			// but the clip is still sent.
			List<string> inTableUsernames = GameEventManager.GetInTableUsernamesWithoutMe();
			if (inTableUsernames.Count == 0)
			{
				Toast.CreateToast("自言自语也是要消耗喇叭的哦！有什么心事可以和客服说嘛，加QQ吧：123456789:)");
			}
			new AudioChatManager.AudioSendTask(encoder.Count, encoder.Data, inTableUsernames).Start();
			
			// Kept so SendAudioSucceed can show the sender's own clip once the send task reports
			// success.
			bufferClip = clip;
		}
	}

	public AudioClip BufferClip
	{
		get { 	return bufferClip;		}
		set 	{ bufferClip = value;		}
	}

	/// <summary>
	/// Seats 0 to 3 get a cloud at my seat; any other wind ID gets a seatless cloud labelled with
	/// my nickname.
	/// </summary>
	public void SendAudioSucceed()
	{
		// 加载语音气泡
		if (0 <= MyInfo.WindID && MyInfo.WindID < 4)
			Instance.PopupAudioCloud(MyInfo.WindID, bufferClip);
		else
			PopupFigurelessAudioCloud(MyInfo.Nickname, bufferClip);

		// 会在chatlog区域添加新的AudioBubble
		AddAudioBubbleInterface(true, MyInfo.Nickname, bufferClip);
	}

	/// <summary>
	/// Creates a text bubble under the log table and appends it to chatBubbles. IsMine and Nickname
	/// are set before Text because the Text setter reads both to build the label. The name prefix
	/// is the current count, so entries are numbered in order.
	/// </summary>
	public void AddTextBubble(bool isMine, string nickname, string text)
	{
		GameObject textBubble = Instantiate(textBubblePrefab) as GameObject;
		textBubble.name = string.Empty + chatBubbles.Count + " Text Bubble";
		// The parent is assigned first because Unity keeps the world transform when reparenting;
		// local position and scale are reset afterwards.
		textBubble.transform.parent = chatLogTable.transform;
		textBubble.transform.localPosition = Vector3.zero;
		textBubble.transform.localScale = Vector3.one;
		TextBubble textBubbleScript = textBubble.GetComponent<TextBubble>();
		textBubbleScript.IsMine = isMine;
		textBubbleScript.Nickname = nickname;
		textBubbleScript.Text = text;
		// 添加新的聊天条目至list并重新排列
		chatBubbles.Add(textBubbleScript);
		chatLogTable.Reposition();
		// 滚动至最底端
		dragPanel.Scroll(-0.1f);
	}

	/// <summary>
	/// Static entry point; does nothing when no ChatPanel exists.
	/// </summary>
	public static void AddTextBubbleInterface(bool isMine, string nickname, string text)
	{
		if (Instance) Instance.AddTextBubble(isMine, nickname, text);
	}

	/// <summary>
	/// Same as AddTextBubble but stores an audio clip, and it does not scroll the log.
	/// </summary>
	public void AddAudioBubble(bool isMine, string nickname, AudioClip clip)
	{
		GameObject audioBubble = Instantiate(audioBubblePrefab) as GameObject;
		audioBubble.name = string.Empty + chatBubbles.Count + " Audio Bubble";
		audioBubble.transform.parent = chatLogTable.transform;
		audioBubble.transform.localPosition = Vector3.zero;
		audioBubble.transform.localScale = Vector3.one;
		AudioBubble audioBubbleScript = audioBubble.GetComponent<AudioBubble>();
		audioBubbleScript.IsMine = isMine;
		audioBubbleScript.Nickname = nickname;
		audioBubbleScript.audioClip = clip;
		// 添加新的聊天条目至list并重新排列
		chatBubbles.Add(audioBubbleScript);
		chatLogTable.Reposition();
	}

	public static void AddAudioBubbleInterface(bool isMine, string nickname, AudioClip clip)
	{
		if (Instance) Instance.AddAudioBubble(isMine, nickname, clip);
	}

	/// <summary>
	/// Releases the table. Destroy all the chatbabbles.
	/// </summary>
	public void Clear()
	{
		// 先清空显示的 弹出聊天气泡
		for (int i=cloudParent.childCount, j=0; j<i; j++)
			Destroy(cloudParent.GetChild(j).gameObject);

		// Destroy is deferred to the end of the frame, so the child loop above sees a stable
		// childCount. Entries already destroyed elsewhere test false and are skipped before the
		// list is emptied.
		foreach (ChatBubble chatBubble in chatBubbles)
		{
			if (chatBubble)
			{
				Destroy(chatBubble.gameObject);
			}
		}
		chatBubbles.Clear();
	}
	
	/// <summary>
	/// Toggles the chat sub panel based on whether its GameObject is active.
	/// </summary>
	void OnLiaotianBtnClick()
	{
		if (!LiaotianSubPanel.Instance.gameObject.active)
		{
			ShowLiaotianSubPanel();
		}
		else
		{
			HideLiaotianSubPanel();
		}
	}

	public void OnExitLiaotianBtnClick()
	{
		HideLiaotianSubPanel();
	}
	
	/// <summary>
	/// On desktop, releasing Enter submits the message when the sub panel is open and opens the
	/// panel otherwise.
	/// </summary>
	void Update ()
	{
		// 实现 keyboard enter键也能发送聊天消息
		if (Input.GetKeyUp(KeyCode.Return) && SystemInfo.deviceType == DeviceType.Desktop)
		{
			if (LiaotianSubPanel.Instance.gameObject.active)
			{
				LiaotianSubPanel.Instance.OnEnterBtnUp();
			}
			else
			{
				ShowLiaotianSubPanel();
			}
		}
	}

	public static void PopupFigurelessTextCloudInterface(string _nickname, string _text)
	{
		if (Instance) Instance.PopupFigurelessTextCloud(_nickname, _text);
	}
	/// <summary>
	/// Seatless text cloud: it is shown with the nickname, placed at y 263 under
	/// figurelessCloudParent and started at zero scale.
	/// </summary>
	void PopupFigurelessTextCloud(string _nickname, string _text)
	{
		GameObject go = Instantiate(figurelessTextCloudPrefab) as GameObject;
		FigurelessTextCloud script = go.GetComponent<FigurelessTextCloud>();
		if (GetIsEmoticon(_text))	script.ShowEmoticon(_nickname, _text);
		else						script.ShowPhrase(_nickname, _text);
		go.transform.parent = figurelessCloudParent;

		go.transform.localPosition = new Vector3(0, 263, 0);
		go.transform.localScale = Vector3.zero;
	}

	public static void PopupTextCloudInterface(int windID, string _text)
	{
		if (Instance) Instance.PopupTextCloud(windID, _text);
	}

	/// <summary>
	/// Places a text cloud over a seat. While playing, it picks ingameCloudPositions by the figure
	/// ID from WindID2FigID and mirrors the pad for figures 0 and 3. In the wind sub panel, it
	/// indexes windCloudPositions by wind ID and mirrors only wind 1. In any other state it logs an
	/// error and leaves the cloud without a parent.
	/// </summary>
	void PopupTextCloud(int windID, string _text)
	{
		int figID = GameEventManager.WindID2FigID(windID);

		GameObject go = Instantiate(popupTextBubblePrefab) as GameObject;
		TextCloud script = go.GetComponent<TextCloud>();
		if (GetIsEmoticon(_text))	script.ShowEmoticon(_text);
		else						script.ShowPhrase(_text);

		if (StateManager.State is StateManager.Playing)
		{
			go.transform.parent = cloudParent;
			go.transform.localPosition = ingameCloudPositions[figID];

			if (figID == 0 || figID == 3)
			{
				// Rotating 180 degrees about y mirrors the pad sprite horizontally.
				Vector3 euler = script.padSpr.transform.localEulerAngles;
				euler.y = 180;
				script.padSpr.transform.localEulerAngles = euler;
			}
		}
		else if (StateManager.State is StateManager.WindSubPanel)
		{
			go.transform.parent = cloudParent;
			go.transform.localPosition = windCloudPositions[windID];

			if (windID==1)
			{
				Vector3 euler = script.padSpr.transform.localEulerAngles;
				euler.y = 180;
				script.padSpr.transform.localEulerAngles = euler;
			}
		}
		else
		{
			Debug.LogError("Should not use this method(PopupTextCloud)!");
		}
		go.transform.localScale = Vector3.zero;
	}
	
	public static void PopupFigurelessAudioCloudInterface(string _nickname, AudioClip clip)
	{
		if (Instance) Instance.PopupFigurelessAudioCloud(_nickname, clip);
	}
	/// <summary>
	/// Seatless audio cloud at the same spot as the text one; playback starts right away, together
	/// with the nickname.
	/// </summary>
	void PopupFigurelessAudioCloud(string _nickname, AudioClip clip)
	{
		GameObject go = Instantiate(figurelessAudioCloudPrefab) as GameObject;
		FigurelessAudioCloud audioCloudScript = go.GetComponent<FigurelessAudioCloud>();
		go.transform.parent = figurelessCloudParent;
		go.transform.localPosition = new Vector3(0, 263, 0);
		go.transform.localScale = Vector3.zero;
		
		audioCloudScript.StartPlaying(_nickname, clip);
	}

	public static void PopupAudioCloudInterface(int windID, AudioClip clip)
	{
		if (Instance) Instance.PopupAudioCloud(windID, clip);
	}
	/// <summary>
	/// Same placement as PopupTextCloud, with two differences: the cloud is always parented to
	/// cloudParent, and while playing the pad is mirrored for figures 0 and 1. The clip then starts
	/// playing.
	/// </summary>
	void PopupAudioCloud(int windID, AudioClip clip)
	{
		int figID = GameEventManager.WindID2FigID(windID);
		
		GameObject go = Instantiate(popupAudioBubblePrefab) as GameObject;
		AudioCloud script = go.GetComponent<AudioCloud>();
		go.transform.parent = cloudParent;

		if (StateManager.State is StateManager.Playing)
		{
			go.transform.localPosition = ingameCloudPositions[figID];
			if (figID == 0 || figID == 1)
			{
				Vector3 euler = script.padSpr.transform.localEulerAngles;
				euler.y = 180;
				script.padSpr.transform.localEulerAngles = euler;
			}
		}
		else if (StateManager.State is StateManager.WindSubPanel)
		{
			go.transform.localPosition = windCloudPositions[windID];
			if (windID==1)
			{
				Vector3 euler = script.padSpr.transform.localEulerAngles;
				euler.y = 180;
				script.padSpr.transform.localEulerAngles = euler;
			}
		}
		else
		{
			Debug.LogError("Should not use this method(PopupAudioCloud)!");
		}
		go.transform.localScale = Vector3.zero;
		
		script.StartPlaying(clip);
	}
	
	/// <summary>
	/// Uses the current speaker item count and needs MyInfo.Instance, which Reset checks before
	/// calling.
	/// </summary>
	public void RefreshYuyinBtns()
	{
		RefreshYuyinBtns(MyInfo.Instance.GetItemCount("speaker"));
	}

	public static void RefreshYuyinBtnsInterface(int noSpeakers)
	{
		if (Instance) Instance.RefreshYuyinBtns(noSpeakers);
	}

	public void RefreshYuyinBtns(int noSpeakers)
	{
		string displayText = string.Empty + noSpeakers;
		
		if (noSpeakers > 999)
		{
			displayText = "很多";
		}
	}

	/// <summary>
	/// 用于判断服务器向我们发来的text是否是emoticon
	/// </summary>
	public static bool GetIsEmoticon(string _text)
	{
		// True only for text wrapped in square brackets whose whole string, brackets included,
		// names a sprite in emoticonAtlas; null gives false.
		if (_text != null && _text.StartsWith("[") && _text.EndsWith("]") && GetEmoticonSprite(_text) != null) return true;
		return false;
	}

	public static UIAtlas.Sprite GetEmoticonSprite(string spriteName)
	{
		// Needs a live Instance; with none, this throws.
		return Instance.emoticonAtlas.GetSprite(spriteName);
	}
} // end of class ChatPanel
