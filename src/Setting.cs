/// <summary>
/// The player's settings. MusicVolume runs from 0 to 1; recording a voice message turns the music
/// down to a tenth of it and back afterwards.
/// </summary>
public static class Setting
{
	public static float MusicVolume = 1f;
}
