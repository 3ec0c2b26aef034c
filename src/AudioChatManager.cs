using UnityEngine;
using System.Collections.Generic;
using Proto.CUCmd;

/// <summary>
/// The two halves of a voice message. AudioSendTask sends a recording that ChatPanel has cut,
/// normalised and encoded; AudioReceiveTask decodes one that came in, shows it and plays it.
/// </summary>
public class AudioChatManager
{
	public class AudioSendTask
	{
		int frameCount;
		byte[] data;
		List<string> toUsernames;

		public AudioSendTask(int frameCount, byte[] data, List<string> toUsernames)
		{
			this.frameCount = frameCount;
			this.data = data;
			this.toUsernames = toUsernames;
		}

		public void Start()
		{
			Debug.Log("AudioSendTask: " + frameCount + " frames, " + data.Length + " bytes, to " + toUsernames.Count + " users");
			ChatEventManager.Instance.RequestSendVoiceMsg(new USendVoiceMsg(MyInfo.Username, toUsernames, data));
		}
	}

	public class AudioReceiveTask
	{
		byte[] data;
		int windID;	// 0-3 座位；其他值（旁观者 -1，系统 4）没有座位
		bool isMine;
		string nickname;

		public AudioReceiveTask(byte[] data, int windID, bool isMine, string nickname)
		{
			this.data = data;
			this.windID = windID;
			this.isMine = isMine;
			this.nickname = nickname;
		}

		/// <summary>
		/// A seated sender's voice pops up at the seat while a table is shown (as text does);
		/// otherwise the figureless cloud names the sender. The cloud plays it, and the log keeps it.
		/// </summary>
		public void Start()
		{
			AudioClip clip = new UnitySpeex.ClipDecoder(new Speex.OggSpeexDecoder(data).GetSpeexFrames()).GetClip();
			if (0 <= windID && windID <= 3 && StateManager.IsInGServer)
			{
				ChatPanel.PopupAudioCloudInterface(windID, clip);
			}
			else
			{
				ChatPanel.PopupFigurelessAudioCloudInterface(nickname, clip);
			}
			ChatPanel.AddAudioBubbleInterface(isMine, nickname, clip);
		}
	}
} // end of class AudioChatManager
