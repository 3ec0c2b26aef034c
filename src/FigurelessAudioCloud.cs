using UnityEngine;

/// <summary>
/// Voice cloud for a sender without a seat on screen (a spectator, or the system): it names the
/// sender, since no figure shows who speaks.
/// </summary>
public class FigurelessAudioCloud : AudioCloud
{
	public UILabel nicknameLbl;

	public void StartPlaying(string nickname, AudioClip clip)
	{
		nicknameLbl.text = nickname + ":";
		StartPlaying(clip);
	}
} // end of class FigurelessAudioCloud
