using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity engine's part for SoundManager: builds the scene objects, fills the serialized
/// fields, calls Start once and then Update and the coroutines each frame.
/// </summary>
public class Scene
{
	public GameObject[] soundList_system = new GameObject[25];
	public GameObject[] musicList = new GameObject[14];
	public GameObject[] musicBoxInfoPic = new GameObject[2];
	public SoundManager soundManager;

	public Scene (string mapXml)
	{
		MapData.LoadFromXML (mapXml);
		GameStatus.currentPage = MapData.pageId [0];
		Time.deltaTime = 0.1f;
		for (int i = 1; i <= 25; i++) {
			soundList_system [i - 1] = new GameObject ();
			soundList_system [i - 1].AddComponent<AudioSource> ();
		}
		for (int i = 1; i <= 14; i++) {
			musicList [i - 1] = new GameObject ();
			musicList [i - 1].AddComponent<AudioSource> ();
		}
		for (int i = 1; i <= 2; i++) {
			musicBoxInfoPic [i - 1] = new GameObject ();
			musicBoxInfoPic [i - 1].AddComponent<Image> ();
		}
		soundManager = new GameObject ().AddComponent<SoundManager> ();
		// The engine fills [SerializeField] fields from the scene.
		foreach (string field in new[] { "soundList_system", "musicList", "musicBoxInfoPic" }) {
			typeof(SoundManager).GetField (field, BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue (soundManager, GetType ().GetField (field).GetValue (this));
		}
		Call ("Start");
	}

	public void RunFrames (int frames)
	{
		for (int i = 1; i <= frames; i++) {
			Call ("Update");
			soundManager.ResumeCoroutines ();
		}
	}

	// What the rest of the game does: a page id turns to that page, sound:N requests system
	// sound N, mute switches the master level.
	public void Step (string step)
	{
		if (step == "mute") {
			soundManager.SwitchMute ();
		} else if (step.StartsWith ("sound:")) {
			GameSound.isSoundStart_system [int.Parse (step.Substring (6)) - 1] = true;
		} else {
			int pageId = int.Parse (step);
			GameStatus.prePage = GameStatus.currentPage;
			GameStatus.currentPage = pageId;
			GameSound.currentMusicBoxId = GameSound.nextMusicBoxId;
			GameSound.nextMusicBoxId = MapData.musicBoxId [MapData.GetOrderIdByPageId (pageId) - 1];
			GameSound.musicBoxChanged = true;
		}
	}

	public AudioSource Source (GameObject[] list, int id)
	{
		return list [id - 1].GetComponent<AudioSource> ();
	}

	private void Call (string method)
	{
		typeof(SoundManager).GetMethod (method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke (soundManager, null);
	}

	// Usage: MAP.xml STEP...; after each step, 5 seconds of frames at 0.1 s.
	public static void Main (string[] args)
	{
		Scene scene = new Scene (File.ReadAllText (args [0]));
		Console.WriteLine ("start: " + MapData.pageLength + " pages, page " + GameStatus.currentPage + ", system volume " + scene.Source (scene.soundList_system, 1).volume
			+ ", hasLoadSound " + GameStatus.hasLoadSound + "; " + scene.Show ());
		for (int s = 2; s <= args.Length; s++) {
			scene.Step (args [s - 1]);
			int orderId = MapData.GetOrderIdByPageId (GameStatus.currentPage);
			Console.WriteLine ("step " + args [s - 1] + ": page " + GameStatus.currentPage + ", order id " + orderId + ", music box " + MapData.musicBoxId [orderId - 1]);
			scene.RunFrames (6);
			Console.WriteLine ("  halfway: " + scene.Show ());
			scene.RunFrames (44);
			Console.WriteLine ("  end:     " + scene.Show ());
			string system = "";
			for (int i = 1; i <= 25; i++) {
				if (scene.Source (scene.soundList_system, i).isPlaying) {
					system += " " + i + " (volume " + scene.Source (scene.soundList_system, i).volume + ")";
					// The stand-in's sources have no clip to end, so a one-shot sound ends here.
					scene.Source (scene.soundList_system, i).Stop ();
				}
			}
			Console.WriteLine ("  system sounds played:" + (system == "" ? " none" : system));
		}
	}

	private string Show ()
	{
		string music = "music", playing = "", captions = "";
		for (int i = 1; i <= 14; i++) {
			music += " " + Source (musicList, i).volume.ToString ("0.##");
			if (Source (musicList, i).isPlaying) {
				playing += " " + i;
			}
		}
		for (int i = 1; i <= 2; i++) {
			captions += "; caption " + i + " scale " + musicBoxInfoPic [i - 1].transform.localScale.x
				+ " alpha " + musicBoxInfoPic [i - 1].GetComponent<Image> ().color.a.ToString ("0.##");
		}
		return music + "; playing" + (playing == "" ? " none" : playing) + captions;
	}
}
