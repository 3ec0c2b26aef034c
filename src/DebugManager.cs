using UnityEngine;

/// <summary>
/// Log switches for the connection traffic; each kind goes to Debug.Log only while its switch is on.
/// </summary>
public static class DebugManager {
	public static bool showRequest = true;
	public static bool showResponse = true;
	public static bool showSendCmdType = false;
	public static bool showHeartBeat = false;

	public static void RequestFunctionDebug(string msg) {
		if (showRequest) Debug.Log(msg);
	}

	public static void ResponseFunctionDebug(string msg) {
		if (showResponse) Debug.Log(msg);
	}

	public static void SendCmdTypeDebug(string msg) {
		if (showSendCmdType) Debug.Log(msg);
	}

	public static void HeartBeatDebug(string msg) {
		if (showHeartBeat) Debug.Log(msg);
	}
}
