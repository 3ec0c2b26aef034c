using System.Collections.Generic;

/// <summary>
/// The race (ladder match) of the current room: what the score is called and the leaderboard.
/// </summary>
public class RaceInfo {
	public bool hasScoreName;
	public string scoreName;
	public List<RaceScore> scores = new List<RaceScore>();
}

/// <summary>
/// One leaderboard row.
/// </summary>
public class RaceScore {
	public string nickname;
	public int score;
}
