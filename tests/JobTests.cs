/*
 * Runs each gameplay job through whole scenes. The Game base quits everything, clears prefs,
 * captures console output, loads scene 0 and runs one frame, so every test starts in the menu.
 * Tests call script methods or send messages directly, advance time with Wait at 30 frames a
 * second, and read results from PlayerPrefs, active flags, positions, Text and printed lines. The
 * assembly-wide attribute turns off parallel runs, since the engine's objects, prefs and clock are
 * static.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test a job, through the example's scenes and the engine stand-in's frames.
/// </summary>
public class JobTests : Game {

	/// <summary>
	/// The base constructor sets timeScale to 0.5 before loading, so a 1 here means it was reset.
	/// </summary>
	[Fact]
	public void LoadingScreenLoadsTheMenuAtNormalSpeed() {
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DefaultsAreWrittenOnFirstLaunchOnlyAndOneCopyStays() {
		// These are the first-launch defaults, read after the base's DeleteAll.
		Assert.Equal(100, PlayerPrefs.GetInt("CurrentCash"));
		Assert.Equal(80f, PlayerPrefs.GetFloat("Level1Time"));
		Assert.Equal(1, PlayerPrefs.GetInt("car2Locked"));
		var first = Find<GlobalGameObject>("GlobalGameObject");
		PlayerPrefs.SetInt("CurrentCash", 7);

		// Scene 0 runs a second time with cash changed; an unchanged 7 shows the defaults were not
		// rewritten.
		Application.LoadLevel(0);
		Application.RunFrame(0);

		Assert.Equal(7, PlayerPrefs.GetInt("CurrentCash"));
		// The count includes inactive objects, so a second copy that was only switched off would
		// also fail here.
		Assert.Single(Object.FindObjectsOfType<GlobalGameObject>(true));
		Assert.Same(first, Find<GlobalGameObject>("GlobalGameObject"));
	}

	[Fact]
	public void CashChangesWithTheBucksSoundAndTheClickSoundIsPutBack() {
		var global = Find<GlobalGameObject>("GlobalGameObject");
		// The buffer is cleared so that only the two bucks sounds are compared: 100 + 500 = 600,
		// then 600 − 250 = 350.
		output.GetStringBuilder().Clear();
		global.addBucks(500);
		Assert.Equal(600, PlayerPrefs.GetInt("CurrentCash"));
		global.removeBucks(250);
		Assert.Equal(350, PlayerPrefs.GetInt("CurrentCash"));
		Assert.Equal("sound: bucks added\nsound: bucks spent\n", output.ToString().Replace("\r", ""));
		Assert.Same(global.clickSound, Find<SoundManager>("SoundManager").soundToPlay);
	}

	[Fact]
	public void CarBrowsingShowsOneCarItsLabelAndTheArrowsWhileTheCameraSettles() {
		Wait(2);
		var menu = Find<SelectCarManager>("SelectCarManager");
		Assert.Equal("NEXT", menu.carStatus.text);
		Assert.False(menu.prevArrow.activeSelf);
		// Wait(2) is 60 frames; the tolerances allow the camera to be still easing toward its
		// resting spot.
		Assert.Equal(757.7f, menu.mainCam.transform.position.x, 0.2f);
		Assert.Equal(65f, menu.mainCam.transform.localEulerAngles.y, 0.3f);

		// Two presses move from the first car to the third, index 2, so only Cars[2] is active.
		menu.nextPressed();
		menu.nextPressed();
		Wait(0.1);
		Assert.Equal("UNLOCK FOR 8000", menu.carStatus.text);
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(menu.Cars, car => car.activeSelf));
		Assert.True(menu.prevArrow.activeSelf);
		Assert.False(menu.nextArrow.activeSelf);
	}

	[Fact]
	public void ChoosingAnOpenCarShowsTheModePanel() {
		Wait(0.1);
		var menu = Find<SelectCarManager>("SelectCarManager");
		// carSelected is preset to 2, and the choice of the shown first car overwrites it with 0.
		PlayerPrefs.SetInt("carSelected", 2);
		menu.NextButtonPressed();
		Assert.Equal(0, PlayerPrefs.GetInt("carSelected"));
		Assert.True(menu.modeSelect.activeSelf);
		Assert.False(menu.SelectCar.activeSelf);
		Assert.Contains("ad: interstitial", output.ToString());
	}

	[Fact]
	public void RaceSetupPlacesTheChosenCarOnTheChosenLevel() {
		var race = Race(level: 3, car: 1);
		Assert.Equal("125 sec.", race.timer.text);
		Assert.True(GameObject.Find("Level_3").activeSelf);
		Assert.Same(race.cars[1], race.currentCar);
		// Level_3 is made at x = 3000, and the expected yaw of 20 is the third entry of carYangle.
		Assert.Equal("(3000, 210, 0)", race.currentCar.transform.position.ToString());
		Assert.Equal(20f, race.currentCar.transform.localEulerAngles.y);
		Assert.Same(race.currentCar.transform, Camera.main.transform.parent);
		Assert.Same(race.currentCar.transform, Camera.main.GetComponent<RCCCarCamera>().playerCar);
		Assert.False(Child(race.currentCar, "Arrow").activeSelf);
		Assert.False(Find<AudioSource>("MusicManager").enabled);
		Assert.Contains("ad: interstitial", output.ToString());
	}

	[Fact]
	public void CountdownStopsTheEngineAtTwoSecondsAndFailsTheLevelThreeSecondsLater() {
		// A 4 s limit keeps the countdown short: one second in the timer reads "3 sec."
		PlayerPrefs.SetFloat("Level1Time", 4);
		var race = Race();
		Wait(1);
		Assert.Equal("3 sec.", race.timer.text);
		Assert.Equal(1f, PlayerPrefs.GetFloat("timeSpentInGame"), 0.01f);
		// Only 2.1 s have passed by here, since Race's frame adds no time; the level is still 1 at
		// 5.0 s and 4 by 5.2 s.
		Wait(1.1);
		Assert.False(Controller(race).enabled);
		Assert.False(Controller(race).engineRunning);
		Wait(2.9);
		Assert.Equal(1, Application.loadedLevel);
		Wait(0.2);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void ReachingTheEndingPointCompletesTheLevelThreeSecondsLater() {
		var race = Race();
		Hit(race, "Ending Point");
		Assert.Equal(0f, Controller(race).motorInput);
		Wait(2.9);
		Assert.Equal(1, Application.loadedLevel);
		Wait(0.2);
		// Scene 3 has no case in Scenes.Build, so only the scene number is checked.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void RaceControlsPauseResumeAndLeave() {
		var race = Race();
		// Escape is down for this zero-length frame only; RunFrame clears the keys afterward.
		Application.RunFrame(0, KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(race.GetComponent<MainGameUIManager>().pauseGameObject.gameObject.activeSelf);
		Assert.False(Controller(race).enabled);

		race.GetComponent<MainGameUIManager>().resumeClicked();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(race.GetComponent<MainGameUIManager>().pauseGameObject.gameObject.activeSelf);
		Assert.True(Controller(race).enabled);

		race.GetComponent<MainGameUIManager>().pauseClicked();
		race.GetComponent<MainGameUIManager>().replayClicked();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Application.RunFrame(0);
		// Replay destroyed the old ScriptManager, so the new scene's one is looked up after a
		// frame has run.
		Find<MainGameUIManager>("ScriptManager").mainMenuClicked();
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Find<AudioSource>("MusicManager").enabled);
	}

	[Fact]
	public void LevelFailedScreenShowsTimeAndCash() {
		PlayerPrefs.SetFloat("timeSpentInGame", 42.6f);
		Application.LoadLevel(4);
		Application.RunFrame(0);
		// 42.6 seconds shows as 43, and the cash is the default 100.
		Assert.Equal("43", Find<Text>("TimeSpent").text);
		Assert.Equal("100", Find<Text>("CurrentBucks").text);
		Assert.Contains("cross promotion: interstitial\nad: video", output.ToString().Replace("\r", ""));
		Find<LevelFailed>("LevelFailed").replayClicked();
		Assert.Equal(1, Application.loadedLevel);
		Application.LoadLevel(4);
		Application.RunFrame(0);
		Find<LevelFailed>("LevelFailed").mainMenuClicked();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void AndroidExampleBaseWarnsOffDevice() {
		// Application.platform is always LinuxPlayer here, so the off-device warning is printed
		// during the base's scene 0 load.
		Assert.Contains("warning: The Android Native Example Scene will only work on Real Android Device", output.ToString());
	}

	[Fact]
	public void ArrowTurnsTowardTheEndingPoint() {
		var race = Race(freeplay: 2);
		Application.RunFrame(0);
		var arrow = Child(race.currentCar, "Arrow");
		Assert.True(arrow.activeSelf);
		// The yaw is atan2(300, 300) = 45, from the Ending Point's offset; a pitch of 0 needs the
		// arrow and the point at one height.
		Assert.Equal("(0, 45, 0)", arrow.transform.localEulerAngles.ToString());
	}
}
