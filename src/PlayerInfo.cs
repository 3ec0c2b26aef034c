using System.Collections.Generic;
using Proto.Model;

/// <summary>
/// A user seen by this client (seated, watching, or, through MyInfo, the player himself), taken
/// from the server's CUser. Only what the panels show is kept.
/// </summary>
public class PlayerInfo {
	/// <summary>
	/// The hall's level table (SHallData.level at login): level number to title and minimum exp.
	/// </summary>
	public static List<ExpLevel> levelTable = new List<ExpLevel>();

	public string username;
	public string nickname;
	public string description = string.Empty;
	public int level;
	public int vipLevel;
	public int winCount;
	public int loseCount;
	public int escapeCount;
	public bool isReady;
	public int raceScore;
	/// <summary>
	/// The desk decoration's sprite name; empty (never null) when there is none, since the game
	/// panel reads its Length.
	/// </summary>
	public string deskItem = string.Empty;

	public PlayerInfo() {
	}

	public PlayerInfo(CUser user) {
		Refresh(user);
	}

	/// <summary>
	/// Takes the fields the message carries; those it leaves out keep their value.
	/// </summary>
	public virtual void Refresh(CUser user) {
		if (user.has_username) username = user.username;
		if (user.has_nickname) nickname = user.nickname;
		if (user.has_description) description = user.description;
		if (user.has_level) level = user.level;
		if (user.has_vip_level) vipLevel = user.vip_level;
		if (user.has_win_count) winCount = user.win_count;
		if (user.has_lose_count) loseCount = user.lose_count;
		if (user.has_escape_count) escapeCount = user.escape_count;
		if (user.has_ready) isReady = user.ready == 1;
		if (user.has_race_score) raceScore = user.race_score;
		if (user.has_desk_item) deskItem = user.desk_item ?? string.Empty;
	}

	public string LevelFormatString {
		get { return level + "级"; }
	}

	/// <summary>
	/// The title of the player's level from the hall's level table, empty when the table lacks it.
	/// </summary>
	public string Chenghao {
		get {
			foreach (ExpLevel l in levelTable) {
				if (l.level_number == level) {
					return l.level_name;
				}
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Won games out of won and lost ones, as a whole percent ("0%" before the first game).
	/// </summary>
	public string winRateString {
		get { return Percent(winCount, winCount + loseCount); }
	}

	/// <summary>
	/// Escaped games out of all games, escapes included.
	/// </summary>
	public string escapeRateString {
		get { return Percent(escapeCount, winCount + loseCount + escapeCount); }
	}

	private static string Percent(int part, int whole) {
		if (whole <= 0) {
			return "0%";
		}
		return (int)System.Math.Round(part * 100.0 / whole, System.MidpointRounding.AwayFromZero) + "%";
	}
}
