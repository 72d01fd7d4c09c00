/*
 * Drives system sounds, 14 music channels and two music-box caption images from flags that other
 * code sets on the static GameSound class. Start caches the AudioSource and Image components,
 * hides the captions, then calls GameSound.Init and sets GameStatus.hasLoadSound. Each frame,
 * Update plays requested system sounds and reapplies volumes when soundChanged is set. On
 * musicBoxChanged it starts a crossfade; when entering a different box that has a caption, it also
 * restarts that box's lead channel and fades the caption in and out. Volumes come from the
 * MapData.musicBox tables, scaled by GameSound.totalVolume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// A 1-based caption index read by the caption coroutine; the values 1 and 2 select the two
	/// images.
	/// </summary>
	private int nextMusicBoxInfoId;
	[SerializeField]
	private GameObject[] soundList_system = new GameObject[25];
	[SerializeField]
	private GameObject[] musicList = new GameObject[14];
	private AudioSource[] audioSourceList_system = new AudioSource[25];
	private AudioSource[] audioSourceList_music = new AudioSource[14];

	[SerializeField]
	private GameObject[] musicBoxInfoPic = new GameObject[2];
	private Image[] musicBoxInfoPicImage = new Image[2];

	private Coroutine musicCrossfadeRoutine;
	private Coroutine musicBoxInfoFadeInRoutine;

	// Use this for initialization
	void Start ()
	{
		for (int i = 1; i <= 25; i++) {
			audioSourceList_system [i - 1] = soundList_system [i - 1].GetComponent<AudioSource> ();
			audioSourceList_system [i - 1].Stop ();
			audioSourceList_system [i - 1].volume = GameSound.volume_system * 0.01f;
		}
		for (int i = 1; i <= 14; i++) {
			audioSourceList_music [i - 1] = musicList [i - 1].GetComponent<AudioSource> ();
			audioSourceList_music [i - 1].volume = 0;
		}
		for (int i = 1; i <= 2; i++) {
			musicBoxInfoPicImage [i - 1] = musicBoxInfoPic [i - 1].GetComponent<Image> ();
			// Zero scale hides a caption without disabling its object.
			musicBoxInfoPic [i - 1].transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		GameSound.Init ();
		GameStatus.hasLoadSound = true;
	}

	public void SwitchMute ()
	{
		// Toggle: any master level above 0.1 mutes to 0, and anything else restores 1.
		if (GameSound.totalVolume > 0.1f) {
			GameSound.totalVolume = 0;
		} else {
			GameSound.totalVolume = 1;
		}
		GameSound.soundChanged = true;
	}

	// Update is called once per frame
	void Update ()
	{
		//系统音效
		for (int i = 1; i <= 25; i++) {
			if (GameSound.isSoundStart_system [i - 1]) {
				audioSourceList_system [i - 1].Play ();
				// Clearing the flag makes each request play once.
				GameSound.isSoundStart_system [i - 1] = false;
			}
		}
		if (GameSound.soundChanged) {
			GameSound.soundChanged = false;
			for (int i = 1; i <= 25; i++) {
				audioSourceList_system [i - 1].volume = GameSound.volume_system * 0.01f * GameSound.totalVolume;
			}
			// MapData lists are indexed by order id minus one; the box id then indexes musicBox
			// directly, where 0 is the silent entry.
			int orderId = MapData.GetOrderIdByPageId (GameStatus.currentPage);
			int musicBoxId = MapData.musicBoxId [orderId - 1];
			for (int i = 1; i <= 14; i++) {
				audioSourceList_music [i - 1].volume = MapData.musicBox.volume [musicBoxId] [i - 1] * GameSound.totalVolume;
			}
		}

		if (GameSound.musicBoxChanged) {
			GameSound.musicBoxChanged = false;
			Debug.Log ("music changed");
			musicCrossfade ();
			int orderId = MapData.GetOrderIdByPageId (GameStatus.currentPage);
			int preOrderId = MapData.GetOrderIdByPageId (GameStatus.prePage);
			int musicBoxId = MapData.musicBoxId [orderId - 1];
			int preMusicBoxId = MapData.musicBoxId [preOrderId - 1];
			// The restart and caption happen only when the box differs from the previous page's,
			// is not the silent box 0, and has a nonzero musicInfoId.
			if (musicBoxId != preMusicBoxId && musicBoxId > 0 && MapData.musicBox.musicInfoId [musicBoxId] > 0) {
				int musicId = 1;
				// The first channel above 0.1 volume is restarted from the beginning; if none
				// qualifies, channel 1 is used.
				for (int i = 1; i <= 14; i++) {
					if (MapData.musicBox.volume [musicBoxId] [i - 1] > 0.1f) {
						musicId = i;
						break;
					}
				}
				audioSourceList_music [musicId - 1].Stop ();
				audioSourceList_music [musicId - 1].Play ();
				nextMusicBoxInfoId = MapData.musicBox.musicInfoId [musicBoxId];
				musicBoxInfoFadeIn ();
			}
		}
	}

	private void musicCrossfade ()
	{
		// A new change cancels any running crossfade, and the cancelled one never writes its final
		// levels.
		if (musicCrossfadeRoutine != null) {
			StopCoroutine (musicCrossfadeRoutine);
		}
		musicCrossfadeRoutine = StartCoroutine (musicCrossfadeCoroutine ());
	}

	private IEnumerator musicCrossfadeCoroutine ()
	{
		// Lerps every channel from the current box's level to the next box's over about one second
		// of frame time, scaled by the master volume, and ends on the next box's level.
		for (float i = 0; i <= 1; i += Time.deltaTime) {
			for (int j = 1; j <= 14; j++) {
				// Both box ids are reread every frame, so changes to GameSound during the fade
				// take effect mid-fade. Example: going from 0.2 to 0.8 at i=0.5 gives 0.5 before
				// totalVolume scaling.
				float voldiff = MapData.musicBox.volume [GameSound.nextMusicBoxId] [j - 1] - MapData.musicBox.volume [GameSound.currentMusicBoxId] [j - 1];
				audioSourceList_music [j - 1].volume = (MapData.musicBox.volume [GameSound.currentMusicBoxId] [j - 1] + voldiff * i) * GameSound.totalVolume;
			}
			yield return 0;
		}
		// The loop can stop short of i=1, so the final levels are set exactly here.
		for (int j = 1; j <= 14; j++) {
			audioSourceList_music [j - 1].volume = MapData.musicBox.volume [GameSound.nextMusicBoxId] [j - 1] * GameSound.totalVolume;
		}
	}

	private void musicBoxInfoFadeIn ()
	{
		// Stopping a running caption fade keeps two coroutines from writing alpha at the same
		// time; the captions are hidden so the earlier one does not stay visible.
		if (musicBoxInfoFadeInRoutine != null) {
			StopCoroutine (musicBoxInfoFadeInRoutine);
			for (int i = 1; i <= 2; i++) {
				musicBoxInfoPic [i - 1].transform.localScale = new Vector3 (0f, 0f, 0f);
			}
		}
		musicBoxInfoFadeInRoutine = StartCoroutine (musicBoxInfoFadeInCoroutine ());
	}

	private IEnumerator musicBoxInfoFadeInCoroutine ()
	{
		Debug.Log ("music Info start");
		// The caption starts transparent and is then shown at full scale, so the alpha ramp is
		// visible.
		musicBoxInfoPicImage [nextMusicBoxInfoId - 1].color = new Color (1, 1, 1, 0);
		musicBoxInfoPic [nextMusicBoxInfoId - 1].transform.localScale = new Vector3 (1f, 1f, 1f);
		for (float i = 0; i <= 1; i += Time.deltaTime) {
			musicBoxInfoPicImage [nextMusicBoxInfoId - 1].color = new Color (1, 1, 1, i);
			yield return 0;
		}
		// The sequence is about one second fading in, two seconds held, and about one second
		// fading out, after which zero scale hides the caption.
		yield return new WaitForSeconds (2f);
		for (float i = 1; i >= 0; i -= Time.deltaTime) {
			musicBoxInfoPicImage [nextMusicBoxInfoId - 1].color = new Color (1, 1, 1, i);
			yield return 0;
		}
		musicBoxInfoPic [nextMusicBoxInfoId - 1].transform.localScale = new Vector3 (0f, 0f, 0f);
	}
}
