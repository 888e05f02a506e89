/*
 * Each test loads level 1 through Driver with chosen saved prefs, then drives frames, clicks and
 * calls on the game's singletons. It checks music, skybox, camera view, HUD texts, pause, the
 * resume countdown, the death screen and the audio sources. Ad requests are checked as text in
 * Driver.Log, which collects what is written to standard error.
 */
using UnityEngine;
using System.Linq;
using System.Threading;
using Xunit;

public class GameSceneTests
{
	private static AudioSource[] AudioSources(string objectName)
	{
		// Find throws here through null when no active object has this name; the sources come back
		// in the order their components were added.
		return GameObject.Find(objectName).GetComponents<AudioSource>();
	}

	[Theory]
	[InlineData(1, 1, "HoverBoard")]
	[InlineData(1, 0, "TheFatDragon")]
	[InlineData(4, 0, "StolenCape")]
	public void RunStartsFromSavedPrefs(int vehicle, int hoverBoardBought, string character)
	{
		Driver.Load(1, ("GameMode", 1), ("Camera", 1), ("PlayerVehicle", vehicle), ("HoverBoardIsBought", hoverBoardBought));

		var music = AudioSources("AudioController")[0];
		Assert.Equal("music-survival", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal("skybox-survival", RenderSettings.skybox.name);
		Assert.Equal(PersonController.ViewType.FirstPerson, PersonController.PersonView);
		var holder = PersonController.Instance.Character.FindChild("Holder");
		// The Holder must have exactly one child, the clone of the expected character prefab.
		Assert.Equal(character + "(Clone)", holder.Cast<Transform>().Single().name);
	}

	[Fact]
	public void HudShowsRunStatsAndOnlyNormalModeKeepsConsumptionZero()
	{
		Driver.Load(1);
		StatsController.Instance.Score = 12345;
		StatsController.Instance.Multiplier = 3;
		StatsController.Instance.BottlesCount = 7;
		// One frame lets the HUD copy the stats into its texts; Load set the invariant culture, so
		// 12345 prints as "12,345".
		Driver.Step();

		Assert.Equal("12,345", GameController.Instance.scoreText.text);
		Assert.Equal("3x", GameController.Instance.multiplierText.text);
		Assert.Equal("7", GameController.Instance.bottlesText.text);
		Assert.True(PersonController.Instance.AlcoConsumptionZero);

		// Load clears every pref first, so this run has only GameMode 1.
		Driver.Load(1, ("GameMode", 1));
		Assert.False(PersonController.Instance.AlcoConsumptionZero);
	}

	[Fact]
	public void PauseFreezesTimeAndAsksForAnInterstitialAndABanner()
	{
		Driver.Load(1);
		// Click sends a frame with the click and then a frame that draws the result, so "Resume"
		// is already among the drawn items.
		Driver.Click("Pause");

		Assert.True(Driver.Shows("Resume"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("showInterstitial", Driver.Log);
		Assert.Contains("showBanner", Driver.Log);
	}

	[Fact]
	public void ResumeCountsDownThreeTwoOneInWallClockTime()
	{
		Driver.Load(1);
		Driver.Click("Pause");
		Driver.Click("Resume");
		var countdown = GameController.Instance.countdownTexture;
		Assert.True(countdown.enabled);
		Assert.Equal("resume_timer_13", countdown.texture.name);

		// While paused, timeScale is 0 and game time does not advance, so the countdown is driven
		// by real time; the extra 100 ms gives a margin.
		Thread.Sleep(1100);
		Driver.Step();
		Assert.Equal("resume_timer_12", countdown.texture.name);
		Thread.Sleep(1000);
		Driver.Step();
		Assert.Equal("resume_timer_11", countdown.texture.name);
		Assert.True(GameController.IsPaused);

		Thread.Sleep(1000);
		Driver.Step();
		// About 3.1 seconds after Resume, the countdown ends and unpauses.
		Assert.False(GameController.IsPaused);
		Assert.False(countdown.enabled);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverBanksBottlesAndShowsTheDeathScreenAfterThreeSecondsWithAnAdEverySecondTime()
	{
		Driver.Load(1, ("TotalBottles", 100));
		// A PowerUp is added so that its removal by GameOver can be checked.
		PersonController.Instance.gameObject.AddComponent<PowerUp>();
		StatsController.Instance.BottlesCount = 5;
		GameController.Instance.GameOver();

		Assert.Null(PersonController.Instance.GetComponent<PowerUp>());
		// The saved 100 plus this run's 5 bottles.
		Assert.Equal(105, StatsController.Instance.TotalBottles);
		// 2.9 seconds is not yet enough; the next 0.2 seconds passes the 3 second mark.
		Driver.Step(2.9f);
		Assert.False(Driver.Shows("Restart"));
		Driver.Step(0.2f);
		Assert.True(Driver.Shows("Restart"));
		Assert.True(GameController.IsPaused);
		// No ad after the first death; the second death below does show one.
		Assert.DoesNotContain("showInterstitial", Driver.Log);

		Driver.Click("Restart");
		GameController.Instance.GameOver();
		Driver.Step(3.1f);
		Assert.True(Driver.Shows("Restart"));
		Assert.Contains("showInterstitial", Driver.Log);
	}

	[Fact]
	public void DeathScreenRestartsTheRunOrGoesBackToTheMenu()
	{
		Driver.Load(1);
		GameController.Instance.GameOver();
		Driver.Step(3.1f);
		StatsController.Instance.BottlesCount = 5;

		Driver.Click("Restart");
		Assert.True(Driver.Shows("Pause"));
		Assert.False(GameController.IsPaused);
		Assert.Equal(0, StatsController.Instance.BottlesCount);

		GameController.Instance.GameOver();
		Driver.Step(3.1f);
		Driver.Click("Menu");
		// "Normal" is drawn by the menu level, and the game level's objects were cleared when the
		// level loaded at the end of the frame.
		Assert.True(Driver.Shows("Normal"));
		Assert.Null(GameObject.Find("GameController"));
	}

	[Fact]
	public void KeyQBreaks()
	{
		Driver.Load(1);
		Engine.Frame(Driver.FrameSeconds, KeyCode.Q);

		Assert.Contains("Debug.Break", Driver.Log);
	}

	[Fact]
	public void MusicLoopsAtItsVolumeAndEffectsShareOneSource()
	{
		Driver.Load(1);
		var sources = AudioSources("AudioController");
		var music = sources[0];
		var effects = sources[1];
		Assert.Equal(0.7f, AudioController.MusicVolume);
		Assert.Equal(1.0f, AudioController.SoundVolume);
		Assert.True(music.loop);
		Assert.Equal(0.7f, music.volume);

		AudioController.IsMusicEnabled = false;
		Driver.Step();
		// The volume only follows the setting after a frame has passed.
		Assert.Equal(0, music.volume);

		Driver.Click("Pause");
		// The pause click played its "button" clip on the effects source, and the next sound takes
		// that same source.
		Assert.Equal("button", effects.clip.name);
		var other = new AudioClip { name = "other" };
		AudioController.PlaySound(other);
		Assert.Same(other, effects.clip);
		Assert.True(effects.isPlaying);
	}

	[Fact]
	public void VolumesAreSavedAndLoaded()
	{
		Driver.Load(1);
		AudioController.MusicVolume = 0.3f;
		AudioController.SoundVolume = 0.4f;
		AudioController.SaveVolumes();
		AudioController.MusicVolume = 1;
		AudioController.SoundVolume = 1;
		AudioController.LoadVolumes();

		Assert.Equal(0.3f, AudioController.MusicVolume);
		Assert.Equal(0.4f, AudioController.SoundVolume);
	}

	[Fact]
	public void BottleSoundsRiseInPitchOnSourcesInTurnUntilPlayNew()
	{
		Driver.Load(1);
		var sources = AudioSources("BottlesSoundsController");
		BottlesSoundsController.PlayNew();
		BottlesSoundsController.PlayNext();
		BottlesSoundsController.PlayNext();
		// Each PlayNext moves to the next source and raises the pitch by 0.05 over the one before.
		Assert.Equal(1f, sources[0].pitch, 4);
		Assert.Equal(1.05f, sources[1].pitch, 4);
		Assert.Equal(1.1f, sources[2].pitch, 4);
		Assert.True(sources[2].isPlaying);

		BottlesSoundsController.PlayNew();
		BottlesSoundsController.PlayNext();
		// PlayNew resets the pitch to 1 but keeps the turn order, so the source after 3 is 0
		// again.
		Assert.Equal(1f, sources[3].pitch, 4);
		Assert.Equal(1.05f, sources[0].pitch, 4);
	}

}
