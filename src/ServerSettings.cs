using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The server addresses from settings.txt, which ships beside the game's assembly. MainRoot reads
/// it at start (unless it was read or set already, as a test does to point at its own servers).
/// </summary>
public static class ServerSettings {
	public const string FILE_NAME = "settings.txt";

	public static string hallIp;
	public static int hallPort;
	public static string gameIp;
	public static int gamePort;
	private static bool isLoaded;

	public static string DefaultPath {
		get { return Path.Combine(System.AppContext.BaseDirectory, FILE_NAME); }
	}

	public static void EnsureLoaded() {
		if (!isLoaded) {
			Load(DefaultPath);
		}
	}

	/// <summary>
	/// Lines "key=ip:port" (read by ReadPairs). A missing file or a bad line is logged; an address
	/// missing or bad stays unset (null, port 0).
	/// </summary>
	public static void Load(string path) {
		isLoaded = true;
		Dictionary<string, string> values = new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> pair in ReadPairs(path)) {
			values[pair.Key] = pair.Value;
		}
		ParseAddress(values, "hall", out hallIp, out hallPort);
		ParseAddress(values, "game", out gameIp, out gamePort);
	}

	/// <summary>
	/// The "key=value" lines of a plain data file shipped with the game, in file order; '#' starts a
	/// comment. A missing file or a line without a key is logged and gives nothing.
	/// </summary>
	public static List<KeyValuePair<string, string>> ReadPairs(string path) {
		List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
		if (!File.Exists(path)) {
			Debug.LogError("no data file " + path);
			return pairs;
		}
		foreach (string raw in File.ReadAllLines(path)) {
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			if (eq <= 0) {
				Debug.LogError("bad line in " + Path.GetFileName(path) + ": " + line);
				continue;
			}
			pairs.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
		}
		return pairs;
	}

	private static void ParseAddress(Dictionary<string, string> values, string key, out string ip, out int port) {
		ip = null;
		port = 0;
		string value;
		if (!values.TryGetValue(key, out value)) {
			return;
		}
		int colon = value.LastIndexOf(':');
		if (colon <= 0 || !int.TryParse(value.Substring(colon + 1), out port) || port <= 0 || port > 65535) {
			Debug.LogError("settings: bad " + key + " address " + value);
			port = 0;
			return;
		}
		ip = value.Substring(0, colon);
	}
}
