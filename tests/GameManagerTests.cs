/*
 * Tests GameManager through the scene that Program.LoadScene builds, with every referenced object
 * hidden, and drive its frames with Program.Wait. Each test first resets the saved ints through
 * Load, sets the keys a mission reads, then presses buttons by calling GameManager's public
 * methods. It checks the results through PlayerPrefs, object visibility, Time.timeScale and texts.
 * A manager that compares equal to null shows that the game loaded a level, because the stub makes
 * objects from an unloaded scene equal null.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of GameManager, through the scene as the example builds it and runs its frames.
/// </summary>
public class GameManagerTests
{
	static GameManager Load(params (string key, int value)[] prefs)
	{
		// Clears whatever PlayerPrefs.txt or an earlier test left, so only the given keys exist;
		// no test calls Save, so the file is never written here.
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		return Program.LoadScene();
	}

	[Fact]
	public void MissionZeroLoads()
	{
		var manager = Load(("ChosenLevel", 0));
		Assert.Equal("CLEAR THE TERRAIN", manager.missText.text);
		Assert.True(manager.Traktor[0].activeSelf);
		Assert.False(manager.gameObject.GetComponent<LevelGenerator>().enabled);
	}

	[Fact]
	public void NextMissionReadsSavedProgress()
	{
		var manager = Load(("Diff", 1), ("ChosenLevel", 4));
		manager.Win();
		manager.ButtonWinNext();
		Assert.True(manager == null);
		// Program.LoadScene is used rather than Load so the ints saved by Win and ButtonWinNext
		// survive into the next scene.
		manager = Program.LoadScene();
		Assert.Equal(5, manager.CurrentBridge);
		Assert.True(manager.isNextMissions);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelEnded1"));
		Assert.Equal(4, manager.playerInfo.LevelEnded);
	}

	[Fact]
	public void MissionStartsAsChosen()
	{
		var manager = Load(("booster1", 1));
		Assert.Equal(100, manager.TimeMission);
		manager = Load(("booster2", 1));
		Assert.Equal(90, manager.TimeMission);
		Assert.True(manager.isBooster);
		manager = Load(("ChosenLevel", 12), ("constructionLevel", 6));
		Assert.Equal(0, manager.CurrentBridge);
		// The -1 default tells a key reset to 0 apart from a key that was removed.
		Assert.Equal(0, PlayerPrefs.GetInt("constructionLevel", -1));

		manager = Load(("ChosenLevel", 1), ("betonId", 2), ("carId", 1));
		Assert.True(manager.beton[2].activeSelf);
		// The saved betonId picks which of the three beton objects is moved to scladPoint, here
		// (40, 0, 0).
		Assert.Equal(manager.scladPoint.transform.position, manager.beton[2].transform.position);
		Assert.Same(manager.trucsMaterials[1], manager.Trucks.GetComponent<MeshRenderer>().material);
		manager = Load(("ChosenLevel", 2));
		Assert.Equal(manager.cube.transform.position, manager.beton[0].transform.position);
		Assert.True(manager.firstPol.activeSelf);
		Assert.False(manager.cube.activeSelf);
		manager = Load(("ChosenLevel", 3));
		Assert.True(manager.cargo[0].activeSelf);
		Assert.Equal(manager.scladPoint.transform.position, manager.Trucks.transform.position);

		foreach (var (mission, stage) in new[] { (4, 0), (8, 4) })
		{
			manager = Load(("ChosenLevel", mission), ("craneId", 1), ("constructionLevel", 2));
			Assert.True(manager.Crane[1].activeSelf);
			Assert.True(manager.Tutor1.activeSelf);
			Assert.False(manager.Trucks.activeSelf);
			Assert.Equal(stage, PlayerPrefs.GetInt("constructionLevel"));
		}
		manager = Load(("ChosenLevel", 6), ("constructionLevel", 3));
		Assert.Equal(1, manager.constructionLevel);

		foreach (var (mission, tag) in new[] { (5, "Load"), (7, "Cell"), (9, "Zoo") })
		{
			manager = Load(("ChosenLevel", mission));
			Assert.Equal(manager.buildPosition.transform.position, manager.Trucks.transform.position);
			Assert.Equal(tag, manager.Trucks.tag);
		}
		Assert.True(manager.cellsGroup.activeSelf);
		Assert.False(manager.gameObject.GetComponent<LevelGenerator>().enabled);
	}

	[Fact]
	public void ClockCountsDownToOneLoss()
	{
		var manager = Load(("booster1", 1));
		manager.isTimer = true;
		Program.Wait(manager, 1);
		// booster1 gives 100 seconds; Wait(1) runs 10 frames of 0.1 s, leaving 99 seconds, shown
		// as 01:39.
		Assert.Equal("01:39", manager.missionTimerText.text);
		Assert.Equal("01:39", manager.missionTextTime.text);
		// 99.5 seconds rounds to 995 frames, past the 99 seconds left, so the clock runs out and
		// the booster key is used up.
		Program.Wait(manager, 99.5f);
		Assert.True(manager.screenLose.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(PlayerPrefs.HasKey("booster1"));
		Assert.Equal("07:00", manager.missionTimerText.text);

		manager = Load(("booster2", 1));
		manager.isTimer = true;
		Program.Wait(manager, 200);
		Assert.Equal("07:00", manager.missionTimerText.text);
		Assert.False(manager.screenLose.activeSelf);
	}

	[Fact]
	public void LoadingCargoStartsTheDelivery()
	{
		var manager = Load(("ChosenLevel", 5));
		manager.LoadGruz(1);
		Assert.Equal(manager.buildPosition.transform.position, manager.cube.transform.position);
		Assert.True(manager.cargo[1].activeSelf);
		Assert.Equal("DELIVER MATERIALS", manager.missText.text);
		Assert.Equal("Truck", manager.Trucks.tag);
	}

	[Fact]
	public void WinScoresAndRatesTheMission()
	{
		var manager = Load(("ChosenLevel", 2), ("Score", 50), ("booster1", 1));
		manager.Win();
		Assert.Equal(250, PlayerPrefs.GetInt("Score"));
		Assert.Equal(250, PlayerPrefs.GetInt("BestScore2"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelEnded0"));
		// The level score is the 200 added to the saved 50, giving 250.
		Assert.Equal("LEVEL SCORE:         200", manager.RewardText.text);
		Assert.True(manager.screenWin.activeSelf);
		Assert.Equal(GameManager.GameState.Win, manager.gameState);
		Assert.Equal(0, Time.timeScale);
		Assert.False(PlayerPrefs.HasKey("booster1"));
		Assert.Equal(1, PlayerPrefs.GetInt("lvl20"));

		// Each tuple gives the saved score, the stored rating and the expected rating; the last
		// case shows that a stored 3 is not lowered by a score that alone earns 2.
		foreach (var (score, stored, stars) in new[] { (4600, 0, 3), (3000, 0, 2), (3000, 3, 3) })
		{
			manager = Load(("ChosenLevel", 6), ("Score", score), ("lvl60", stored));
			manager.Win();
			Assert.Equal(score + 500, manager.playerInfo.Score);
			Assert.Equal(stars, PlayerPrefs.GetInt("lvl60"));
		}
	}

	[Fact]
	public void FinalMissionFliesTheCameraThenScores()
	{
		var manager = Load(("ChosenLevel", 9), ("constructionLevel", 2));
		manager.Win();
		Assert.True(manager.mainCamera.activeSelf);
		Assert.False(manager.screenWin.activeSelf);
		Program.Wait(manager, 5);
		// The camera starts at the origin, since Make places only named positions, so (0, 25, 50)
		// is half of the way to endPositionCamera at (0, 50, 100).
		Assert.Equal("(0.0, 25.0, 50.0)", manager.mainCamera.transform.position.ToString());
		Assert.Equal(0, manager.playerInfo.Score);
		Program.Wait(manager, 5);
		Assert.Equal(10, manager.CurrentBridge);
		Assert.Equal(300, manager.playerInfo.Score);
		Assert.Equal(3, PlayerPrefs.GetInt("constructionLevel"));
		Assert.True(manager.screenWin.activeSelf);
	}

	[Fact]
	public void NextMissionIsChosenAndLoaded()
	{
		var manager = Load(("ChosenLevel", 2));
		// Starts from a paused timeScale so the test can check that ButtonWinNext sets it back to
		// 1.
		Time.timeScale = 0;
		manager.ButtonWinNext();
		Assert.Equal(3, PlayerPrefs.GetInt("ChosenLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("isNextMissions", -1));
		Assert.True(manager == null);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);

		manager = Load();
		manager.CurrentBridge = 10;
		manager.ButtonWinNext();
		Assert.Equal(0, PlayerPrefs.GetInt("ChosenLevel", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("isNextMissions", -1));
	}

	[Fact]
	public void PauseAndResume()
	{
		var manager = Load(("ChosenLevel", 5));
		// Make hides every object, so the pause screen is shown by hand to check that
		// ButtonStartPressed hides it.
		manager.screenPause.SetActive(true);
		manager.PausePressed();
		Assert.Equal(0, Time.timeScale);
		Assert.False(manager.TruckCanvas.activeSelf);
		manager.ChangeState("Sleep");
		Assert.Equal(GameManager.GameState.Pause, manager.gameState);
		manager.ButtonStartPressed();
		Assert.Equal(GameManager.GameState.Play, manager.gameState);
		Assert.Equal(1, Time.timeScale);
		Assert.True(manager.TruckCanvas.activeSelf);
		Assert.True(manager.screenTruck.activeSelf);
		Assert.False(manager.screenPause.activeSelf);
	}

	[Fact]
	public void RestartReloadsTheScene()
	{
		var manager = Load();
		// Pausing sets timeScale to 0, yet Wait drives Update with unscaledDeltaTime, so the
		// reload is expected after 20 frames of real time: not at 19, but at 20.
		manager.PausePressed();
		manager.RestartLevel();
		Program.Wait(manager, 1.9f);
		Assert.False(manager == null);
		Program.Wait(manager, 0.1f);
		Assert.True(manager == null);
		Assert.Equal(1, Application.loadedLevel);

		manager = Load();
		manager.LevelRestart();
		Assert.True(manager == null);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MenuButtonsLoadTheMenu()
	{
		// Each button is paired with the param_level it should save; -1 means the key is expected
		// to be absent.
		foreach (var (press, param) in new (Action<GameManager>, int)[] { (m => m.LoadMenu(), 0), (m => m.LoadMenulLevel(), 1), (m => m.ButtonBackToMenu(), -1) })
		{
			var manager = Load();
			manager.PausePressed();
			press(manager);
			Assert.Equal(param, PlayerPrefs.GetInt("param_level", -1));
			Assert.Equal(0, Application.loadedLevel);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void LoseShowsTheLoseScreen()
	{
		var manager = Load(("booster1", 1), ("booster2", 1));
		manager.screenGame.SetActive(true);
		manager.TruckCanvas.SetActive(true);
		manager.Lose();
		Assert.True(manager.screenLose.activeSelf);
		Assert.False(manager.screenGame.activeSelf);
		Assert.False(manager.TruckCanvas.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(PlayerPrefs.HasKey("booster1") || PlayerPrefs.HasKey("booster2"));
	}

	[Fact]
	public void TutorShowsTheFirstTutorial()
	{
		var manager = Load();
		manager.Tutor();
		Assert.True(manager.Tutor1.activeSelf);
	}
}
