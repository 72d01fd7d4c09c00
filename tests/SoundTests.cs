using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests
{
	private Scene scene;

	public SoundTests ()
	{
		GameStatus.hasLoadSound = false;
		GameSound.volume_system = 40;
		GameSound.totalVolume = 1;
		// Box 1 has caption 1, box 2 caption 2, box 3 none; page 50 shares page 20's box.
		scene = new Scene (Maps.Map (0, new[] { Maps.Box (1, 1, 0.5f, 0), Maps.Box (2, 3, 0.05f, 0, 5, 0.8f, 0), Maps.Box (0, 2, 0.6f, 0) },
			Maps.Page (10, 0), Maps.Page (20, 1), Maps.Page (30, 2), Maps.Page (40, 3), Maps.Page (50, 1)));
	}

	private float Music (int id)
	{
		return scene.Source (scene.musicList, id).volume;
	}

	private float CaptionScale (int id)
	{
		return scene.musicBoxInfoPic [id - 1].transform.localScale.x;
	}

	[Fact]
	public void StartSetsTheVolumesAndHidesTheCaptions ()
	{
		Assert.Equal (0.4f, scene.Source (scene.soundList_system, 25).volume, 4);
		Assert.Equal (0, Music (14));
		Assert.Equal (0, CaptionScale (1));
		Assert.Equal (0, CaptionScale (2));
		Assert.True (GameStatus.hasLoadSound);
	}

	[Fact]
	public void ASystemSoundRequestPlaysOnceAndIsCleared ()
	{
		scene.Step ("sound:3");
		scene.RunFrames (1);
		Assert.True (scene.Source (scene.soundList_system, 3).isPlaying);
		Assert.False (scene.Source (scene.soundList_system, 4).isPlaying);
		Assert.False (GameSound.isSoundStart_system [2]);

		scene.Source (scene.soundList_system, 3).Stop ();
		scene.RunFrames (1);
		Assert.False (scene.Source (scene.soundList_system, 3).isPlaying);
	}

	[Fact]
	public void SwitchMuteSetsTheVolumesInTheNextUpdateAndBack ()
	{
		scene.Step ("30");
		scene.RunFrames (50);

		scene.Step ("mute");
		scene.RunFrames (1);
		Assert.Equal (0, scene.Source (scene.soundList_system, 1).volume);
		Assert.Equal (0, Music (5));

		scene.Step ("mute");
		scene.RunFrames (1);
		Assert.Equal (0.4f, scene.Source (scene.soundList_system, 1).volume, 4);
		Assert.Equal (0.05f, Music (3));
		Assert.Equal (0.8f, Music (5));
	}

	[Fact]
	public void APageTurnCrossfadesRestartsTheLoudChannelAndShowsTheCaption ()
	{
		scene.Step ("30");
		scene.RunFrames (6);
		Assert.True (scene.Source (scene.musicList, 5).isPlaying);
		Assert.False (scene.Source (scene.musicList, 3).isPlaying);
		Assert.InRange (Music (5), 0.2f, 0.6f);
		Assert.Equal (1, CaptionScale (2));
		Assert.InRange (scene.musicBoxInfoPic [1].GetComponent<Image> ().color.a, 0.2f, 0.8f);

		scene.RunFrames (44);
		Assert.Equal (0.05f, Music (3));
		Assert.Equal (0.8f, Music (5));
		Assert.Equal (0, CaptionScale (2));

		scene.Step ("10");
		scene.RunFrames (50);
		Assert.Equal (0, Music (5));
	}

	[Fact]
	public void NoCaptionForTheSameBoxTheSilentBoxOrABoxWithoutOne ()
	{
		scene.Step ("20");
		scene.RunFrames (50);
		foreach (string page in new[] { "50", "10", "40" }) {
			scene.Step (page);
			scene.RunFrames (6);
			Assert.Equal (0, CaptionScale (1));
			Assert.Equal (0, CaptionScale (2));
		}
	}

	[Fact]
	public void TwoQuickTurnsLeaveOnlyTheSecondCaption ()
	{
		scene.Step ("20");
		scene.RunFrames (10);
		scene.Step ("30");
		scene.RunFrames (6);
		Assert.Equal (0, CaptionScale (1));
		Assert.Equal (1, CaptionScale (2));

		scene.RunFrames (44);
		Assert.Equal (0, CaptionScale (2));
	}
}
