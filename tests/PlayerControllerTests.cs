/*
 * Drives PlayerController through the example's Game: each check loads a fresh scene with saved
 * keys, issues the same wait, skip and enter commands the example reads from standard input, then
 * asserts on panels, texts, the bike's pose, Time.timeScale and AudioListener.volume. Time passes
 * only through Engine.Advance, so every expected switch happens at an exact scaled second, and
 * waits that end just before and exactly on that second bracket it. Game.Load calls Engine.Reset,
 * so no scene, coroutine or saved key carries over from one Run to the next.
 */
using UnityEngine;
using Xunit;

public class PlayerControllerTests {
	// Loads the example's scene with these keys and carries out the commands, as the example does.
	static Game Run (string keys, params string[] commands) {
		// An empty keys string splits to no arguments, so Load saves nothing and every key the
		// script reads is 0.
		var game = Game.Load (keys.Split (' ', System.StringSplitOptions.RemoveEmptyEntries));
		foreach (var command in commands) {
			// A false here means the command line was not recognised and nothing ran, which would
			// hide the behaviour under test.
			Assert.True (game.Command (command));
		}
		return game;
	}

	/// <summary>
	/// Find only looks at direct children and returns null for a missing name, so the child must be
	/// one that Load creates under that parent.
	/// </summary>
	static bool On (GameObject parent, string child) {
		return parent.transform.Find (child).gameObject.activeSelf;
	}

	[Fact]
	public void LevelStartPlacesTheBikeShowsTheLevelAndSetsItsLimit () {
		var game = Run ("Level=1 Mode=0");
		Assert.Equal (1, PlayerPrefs.GetInt ("MissionCheck"));
		Assert.Equal (game.Controller.LevelStartPosition [0].transform.position, game.Bike.transform.position);
		Assert.Equal (game.Controller.LevelStartPosition [0].transform.rotation, game.Bike.transform.rotation);
		// Level 1 uses StartPoint0, which Load places at i * 100, 0, i * 10 with i = 0, hence (0,
		// 0, 0).
		Assert.Contains (" level=Level1 camera=on bike=(0, 0, 0) ", game.State ());

		game = Run ("Level=6 Mode=0");
		Assert.Equal (game.Controller.LevelStartPosition [2].transform.position, game.Bike.transform.position);
		Assert.True (game.Controller.Levels [5].activeSelf);

		// Countdown worked example: with Level=3 Mode=1, 16 seconds after loading the text is
		// expected to read 00:39.
		Assert.Equal ("00:39", Run ("Level=3 Mode=1", "wait 16").Controller.TimeText.text);

		game = Run ("Level=11 Mode=0");
		Assert.True (On (game.Controller.Player, "Rain"));
		Assert.False (On (game.Controller.Player, "VolumeSteam"));
		game = Run ("Level=13 Mode=0");
		Assert.True (On (game.Controller.Player, "VolumeSteam"));
		Assert.False (On (game.Controller.Player, "Rain"));

		game = Run ("Level=1 Mode=3", "wait 15.9");
		Assert.False (game.Controller.LevelFailedPanel.activeSelf);
		// Advance wakes a coroutine whose wake time equals the target time, and the decimal sum
		// 15.9 + 0.1 is exactly 16, so the failure lands on this step and not one step later.
		game.Command ("wait 0.1");
		Assert.True (game.Controller.LevelFailedPanel.activeSelf);
	}

	[Fact]
	public void IntroShowsTheLevelCameraThenStartsTheCountdown () {
		var game = Run ("Level=1 Mode=0", "wait 14.9");
		Assert.True (On (game.Controller.Levels [0], "Camera"));
		Assert.Equal (new[] { "SkipPanel" }, game.Shown ());
		game.Command ("wait 0.1");
		Assert.False (On (game.Controller.Levels [0], "Camera"));
		Assert.Equal (new[] { "PlayUi", "Time" }, game.Shown ());
		game.Command ("wait 1");
		// After the 15 second intro the countdown starts at two minutes, so one second later it
		// reads 01:59.
		Assert.Equal ("01:59", game.Controller.TimeText.text);

		game = Run ("Level=12 Mode=0", "wait 3.9");
		Assert.Equal (new[] { "InstructionPanel" }, game.Shown ());
		game.Command ("wait 0.1");
		Assert.Equal (new[] { "PlayUi", "Time", "CoinCounter1" }, game.Shown ());
	}

	[Fact]
	public void SkipEndsTheIntroAndRunsOneCountdown () {
		var game = Run ("Level=1 Mode=0", "skip");
		Assert.False (On (game.Controller.Levels [0], "Camera"));
		Assert.Equal (new[] { "PlayUi", "Time" }, game.Shown ());
		game.Command ("wait 1");
		Assert.Equal ("01:59", game.Controller.TimeText.text);
		// A single countdown is expected after skip: 1 + 15 seconds take 120 down to 104, shown as
		// 01:44.
		game.Command ("wait 15");
		Assert.Equal ("01:44", game.Controller.TimeText.text);
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsAndFailsTheRunAtZero () {
		var game = Run ("Level=1 Mode=0", "skip", "wait 55");
		Assert.Equal ("01:05", game.Controller.TimeText.text);
		// 120 - 55 - 64 = 1 second left, shown as 00:01 with the run not yet failed.
		game.Command ("wait 64");
		Assert.Equal ("00:01", game.Controller.TimeText.text);
		Assert.False (game.Controller.LevelFailedPanel.activeSelf);
		game.Command ("wait 1");
		Assert.Equal ("00:00", game.Controller.TimeText.text);
		Assert.True (game.Controller.LevelFailedPanel.activeSelf);
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.Equal (1f, AudioListener.volume);
	}

	[Fact]
	public void FreeModeShowsItsInstructionsCoinCounterAndCityCoins () {
		var game = Run ("FreeMode=1", "wait 2.9");
		Assert.Equal (new[] { "FreeInstructionPanel" }, game.Shown ());
		Assert.Equal (game.Controller.LevelStartPosition [10].transform.position, game.Bike.transform.position);
		Assert.All (game.Controller.CityCoins, coins => Assert.True (coins.activeSelf));
		game.Command ("wait 0.1");
		Assert.Equal (new[] { "PlayUi", "CoinCounter" }, game.Shown ());
	}

	[Fact]
	public void CoinsAreCountedAndHiddenWithTheirSoundOn () {
		var game = Run ("Level=1 Mode=0", "wait 16");
		for (var count = 1; count <= 3; count++) {
			var coin = game.Enter ("coin");
			Assert.Equal (count.ToString (), game.Controller.CoinText.text);
			// Enter switches each coin's AudioSource off before the contact, so an enabled source
			// can only come from the controller.
			Assert.True (coin.GetComponent<AudioSource> ().enabled);
			Assert.False (coin.GetComponent<MeshRenderer> ().enabled);
			Assert.False (coin.GetComponent<BoxCollider> ().enabled);
		}
	}

	[Fact]
	public void LevelCoinsFailTheRunPastThirtySix () {
		var game = Run ("Level=12 Mode=0", "wait 4");
		for (var count = 1; count <= 36; count++) {
			game.Command ("enter LevelCoin");
		}
		Assert.Equal ("36", game.Controller.CoinTextLevel.text);
		Assert.False (game.Controller.LevelFailedPanel.activeSelf);
		game.Command ("enter LevelCoin");
		Assert.True (game.Controller.LevelFailedPanel.activeSelf);
		// The 37th coin fails the run; a scale of 0.001 here, against 0.0001 for the time-out,
		// tells the two failures apart.
		Assert.Equal (0.001f, Time.timeScale);
	}

	[Fact]
	public void FinishAdvancesMissionCheckAndShowsTheCompletePanel () {
		var game = Run ("Level=1 Mode=0", "wait 16");
		var finish = game.Enter ("Finish");
		Assert.DoesNotContain (finish, Engine.Scene);
		Assert.Equal (2, PlayerPrefs.GetInt ("MissionCheck"));
		// The complete panel is expected between 1 and 1.1 seconds after the finish, hence the two
		// separate waits.
		game.Command ("wait 1");
		Assert.False (game.Controller.LevelCompletePanel.activeSelf);
		game.Command ("wait 0.1");
		Assert.False (game.Bike.GetComponent<RMCRealisticMotorcycleController> ().enabled);
		Assert.Equal (RigidbodyConstraints.FreezeAll, game.Bike.GetComponent<Rigidbody> ().constraints);
		Assert.Equal (new[] { "LevelCompletePanel" }, game.Shown ());
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.Equal (0f, AudioListener.volume);

		// With MissionCheck already 4, finishing level 2 is expected to leave it at 4.
		Run ("Level=2 Mode=0 MissionCheck=4", "enter Finish");
		Assert.Equal (4, PlayerPrefs.GetInt ("MissionCheck"));
	}

	[Fact]
	public void FallsOnTheFloorOrInWaterFailTheRun () {
		foreach (var tag in new[] { "Floor", "paani" }) {
			var game = Run ("Level=1 Mode=0", "wait 16", "enter " + tag);
			Assert.True (game.Controller.LevelFailedPanel.activeSelf);
			Assert.Equal (0.001f, Time.timeScale);
			Assert.Equal (0f, AudioListener.volume);
		}
	}

	[Fact]
	public void StuntMarkersShowTheirPopUpForTwoSeconds () {
		var game = Run ("");
		var pops = new[] { ("MakeWheeling", 0), ("Way", 1), ("GoodJob", 2), ("awsome", 5), ("BeCareful", 6), ("Jump", 7) };
		foreach (var (tag, index) in pops) {
			game.Command ("enter " + tag);
			game.Command ("wait 1.9");
			Assert.Equal (new[] { "PlayUi", "Time", "Pop" + index }, game.Shown ());
			game.Command ("wait 0.1");
			Assert.Equal (new[] { "PlayUi", "Time" }, game.Shown ());
		}
	}

	[Fact]
	public void CountdownStopsAtTheFinishAndAtTheTimeOut () {
		var game = Run ("Level=1 Mode=0", "wait 15", "wait 118", "enter Finish", "wait 10000");
		// The 15 second intro plus 118 seconds leaves 120 - 118 = 2, and the finish then holds the
		// text through any further wait.
		Assert.Equal ("00:02", game.Controller.TimeText.text);
		Assert.False (game.Controller.LevelFailedPanel.activeSelf);

		game = Run ("Level=1 Mode=2", "skip", "wait 35", "wait 100000");
		Assert.Equal ("00:00", game.Controller.TimeText.text);
	}

	[Fact]
	public void LevelFifteenPlaysItsIntroAndCountsDown () {
		var game = Run ("Level=15 Mode=2");
		// Level 15 is expected to show the camera of Levels[6] while its intro runs.
		Assert.True (On (game.Controller.Levels [6], "Camera"));
		Assert.True (game.Controller.SkipPanel.activeSelf);
		game.Command ("skip");
		game.Command ("wait 1");
		Assert.Equal ("00:59", game.Controller.TimeText.text);
	}
}
