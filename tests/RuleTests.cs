/*
 * Checks, case by case, the rules behind the jobs, starting from the same menu state as the job
 * tests. Race sets the menu prefs, loads scene 1 and runs one frame; outcomes are read from the
 * loaded scene number after Wait, or from prefs and fields.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the collision list, the car purchase, control and freeplay
/// modes, the camera views, and pause against the countdown.
/// </summary>
public class RuleTests : Game {

	[Theory]
	[InlineData("road segment A", 0, 1)]
	[InlineData("block A", 0, 1)]
	[InlineData("Obstacle", 0, 4)]
	[InlineData("Obstacle", 1, 1)]
	public void CollisionsWithTheRoadAndBlocksAreIgnoredAnyOtherLosesAndFreeplayIgnoresAll(string name, int freeplay, int scene) {
		var race = Race(freeplay: freeplay);
		Hit(race, name);
		// 3.1 s is past the three-second delay, so scene 1 means ignored and 4 means lost.
		Wait(3.1);
		Assert.Equal(scene, Application.loadedLevel);
	}

	[Fact]
	public void OnlyTheFirstDecidingCollisionCounts() {
		var race = Race();
		// The obstacle decides the race first, so the later Ending Point hit does not change the
		// failure.
		Hit(race, "Obstacle");
		Hit(race, "Ending Point");
		Wait(3.1);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Theory]
	[InlineData(6000, true)]
	[InlineData(5000, true)]
	[InlineData(4999, false)]
	public void LockedCarIsBoughtOnlyWhenCashCoversThePrice(int cash, bool bought) {
		Wait(0.1);
		var menu = Find<SelectCarManager>("SelectCarManager");
		PlayerPrefs.SetInt("CurrentCash", cash);
		menu.nextPressed();
		menu.NextButtonPressed();
		Assert.Equal(bought ? cash - 5000 : cash, PlayerPrefs.GetInt("CurrentCash"));
		Assert.Equal(bought ? 0 : 1, PlayerPrefs.GetInt("car2Locked"));
		Assert.Equal(bought, menu.modeSelect.activeSelf);
		Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt("carSelected"));
		Assert.Equal(!bought, output.ToString().Contains("dialog: Sorry: You have not enough bucks to unlock this item!"));
	}

	[Theory]
	[InlineData(1, false, true)]
	[InlineData(2, false, false)]
	[InlineData(3, true, false)]
	public void ControlModeSetsTheSteering(int control, bool accelerometer, bool wheel) {
		var controller = Controller(Race(control: control));
		Assert.Equal(accelerometer, controller.useAccelerometerForSteer);
		Assert.Equal(wheel, controller.steeringWheelControl);
	}

	[Fact]
	public void FreeplayOneHidesLevelTimerAndArrowAfterPlacingTheCarAndStopsNoClock() {
		var race = Race(level: 5, freeplay: 1);
		Assert.Equal(1, race.currentLevel);
		Assert.Equal(1000f, race.currentCar.transform.position.x);
		// Find skips inactive objects, so null means Level_1 was hidden after the car was placed
		// at x = 1000.
		Assert.Null(GameObject.Find("Level_1"));
		Assert.Null(GameObject.Find("TimerPanel"));
		Assert.False(Child(race.currentCar, "Arrow").activeSelf);
		// 100 s is 3000 frames with no failure, so no countdown runs in this mode.
		Wait(100);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Controller(race).enabled);
	}

	[Fact]
	public void FreeplayTwoKeepsTheLevelTimerAndArrow() {
		var race = Race(level: 5, freeplay: 2);
		Assert.True(GameObject.Find("Level_5").activeSelf);
		Assert.Equal("170 sec.", race.timer.text);
		// Only Level_5 is active, so Find returns its Ending Point.
		Assert.Same(GameObject.Find("Ending Point").transform, Child(race.currentCar, "Arrow").GetComponent<LookAtTargetController>().Target);
	}

	[Theory]
	[InlineData(0, 2.79f)]
	[InlineData(2, 2.79f)]
	[InlineData(1, 3.41f)]
	public void CameraButtonCyclesFourViewsAndWraps(int car, float viewThreeHeight) {
		var ui = Race(car: car).GetComponent<MainGameUIManager>();
		var follow = Camera.main.GetComponent<RCCCarCamera>();
		ui.cameraClicked();
		Assert.Equal(19.1f, follow.distance);
		ui.cameraClicked();
		Assert.False(follow.enabled);
		// The third view's camera height depends on the car: 3.41 for car index 1 and 2.79 for the
		// others.
		Assert.Equal(viewThreeHeight, Camera.main.transform.localPosition.y);
		ui.cameraClicked();
		Assert.Equal("(27.9, 180, 0.05)", Camera.main.transform.localEulerAngles.ToString());
		ui.cameraClicked();
		Assert.True(follow.enabled);
		Assert.Equal(9.74f, follow.distance);
		Assert.Equal(5.36f, follow.height);
	}

	[Fact]
	public void PauseStopsTheCountdownAndResumeStartsIt() {
		var race = Race();
		var ui = race.GetComponent<MainGameUIManager>();
		ui.pauseClicked();
		Wait(1);
		// While paused, timeScale 0 makes every deltaTime 0, so 80 stays; after resume, 30 frames
		// of 1/30 s give about 79.
		Assert.Equal(80f, race.timeRemaining);
		ui.resumeClicked();
		Wait(1);
		Assert.Equal(79f, race.timeRemaining, 0.01f);
	}
}
