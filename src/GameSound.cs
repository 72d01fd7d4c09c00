/// <summary>
/// The game's sound requests: levels, pending-change flags and one-shot system sounds that
/// SoundManager polls once per frame.
/// </summary>
public class GameSound
{
	// The system sounds' level, 0 to 100.
	public static int volume_system = 100;
	// The master level: 1, or 0 when muted.
	public static float totalVolume = 1;
	public static bool soundChanged = false;
	public static bool musicBoxChanged = false;
	// One-shot requests, index = system sound id - 1.
	public static bool[] isSoundStart_system = new bool[25];
	// Rows of MapData.musicBox that the crossfade goes from and to.
	public static int currentMusicBoxId = 0;
	public static int nextMusicBoxId = 0;

	public static void Init ()
	{
		for (int i = 1; i <= 25; i++) {
			isSoundStart_system [i - 1] = false;
		}
		soundChanged = false;
		musicBoxChanged = false;
		// Box 0 is silent, as every music channel is at 0 after SoundManager.Start.
		currentMusicBoxId = 0;
		nextMusicBoxId = 0;
	}
}
