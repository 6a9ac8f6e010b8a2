// The host's part, as Unity's scene files and player loop would do it: lays out scenes 0 to 4 in
// code, runs frames and takes typed commands (see README.md). Placeholder objects stand for the art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// LoadLevel calls BuildScene straight away, so the builder has to be set before the first load or
// that load throws.
Application.BuildScene = Scenes.Build;
Application.LoadLevel(0);
// One 1/30 s frame runs Awake and Start on the new scripts, then Update, then any coroutines that
// are due.
Application.RunFrame(1f / 30);
Print();
string line;
// Each typed line is one command, read until input ends; Print runs after every non-blank command,
// including failed ones.
while ((line = Console.ReadLine()) != null) {
	// Words split on single spaces, and name rejoins everything after the first word, so "hit
	// Ending Point" finds the object named "Ending Point".
	var words = line.Trim().Split(' ');
	var name = string.Join(" ", words.Skip(1));
	try {
		switch (words[0]) {
			// A blank line skips both the command and the Print below.
			case "": continue;
			// Time passes as whole frames at 30 a second, so "wait 0.1" runs 3 frames.
			case "wait": Scenes.Wait(double.Parse(words[1])); break;
			// The key is held for this one frame only; an unknown key name throws and is reported
			// as an error.
			case "key": Application.RunFrame(1f / 30, Enum.Parse<KeyCode>(words[1])); break;
			// GameObject.Find returns only active objects, so an inactive or misspelled name puts
			// null in the collision.
			case "hit": Car().SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(name) }); break;
			case "enter": Car().SendMessage("OnTriggerEnter", new Collider { gameObject = GameObject.Find(name) }); break;
			case "pref": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
			case "load": Application.LoadLevel(int.Parse(words[1])); break;
			case "show": Show(name); break;
			// Any other line is "object message [number]": the number is parsed as a double, and
			// Send converts it to the message's parameter type. A missing object or message word
			// throws and lands in the catch.
			default: GameObject.Find(words[0]).SendMessage(words[1], words.Length > 2 ? double.Parse(words[2]) : null); break;
		}
	} catch (Exception e) {
		Console.WriteLine("error: " + e.Message);
	}
	Print();
}

// This works only while the race is loaded; in any other scene Find returns null and the call
// throws.
static GameObject Car() => GameObject.Find("ScriptManager").GetComponent<GameLogic>().currentCar;

// Only Text on active objects is listed, because FindObjectsOfType is called with false.
static void Print() {
	Console.WriteLine("scene " + Application.loadedLevel);
	foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>(false))
		Console.WriteLine("  " + text.name + ": " + text.text);
}

// What the editor's inspector shows of an object, active or not.
static void Show(string name) {
	// Unlike GameObject.Find, this also reaches inactive objects; with duplicate names the
	// earliest made wins, and an unknown name throws from First.
	var found = UnityEngine.Object.FindObjectsOfType<Transform>(true).First(t => t.name == name);
	Console.WriteLine(name + ": active " + found.gameObject.activeSelf + ", position " + found.position + ", angles " + found.localEulerAngles);
	foreach (var script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true).Where(s => s.gameObject == found.gameObject)) {
		Console.WriteLine("  " + script.GetType().Name + ": enabled " + script.enabled);
		// DeclaredOnly lists the script's own public fields, not inherited ones such as enabled,
		// which is printed on the line above.
		foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			Console.WriteLine("    " + field.Name + " = " + Describe(field.GetValue(script)));
	}
}

// Engine objects print by name, and arrays print element by element through this same method.
static string Describe(object value) => value is UnityEngine.Object named ? named.name
	: value is Array list ? "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]"
	: Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ?? "null";

/// <summary>
/// The scenes by the numbers that the scripts load, as the editor's scene files would lay them out.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Numbers without a case, such as 3, build nothing, so only kept objects remain in that scene.
	/// </summary>
	public static void Build(int level) {
		switch (level) {
			case 0: LoadingScene(); break;
			case 1: RaceScene(); break;
			case 2: MenuScene(); break;
			case 4: LevelFailedScene(); break;
		}
	}

	/// <summary>Seconds of frames, 30 a second.</summary>
	public static void Wait(double seconds) {
		// Seconds become rounded frame counts: 2.9 gives 87 frames and 0.2 gives 6.
		for (int i = 0; i < Math.Round(seconds * 30); i++)
			Application.RunFrame(1f / 30);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true) {
		var made = new GameObject(name);
		// The parent is set before the local position, because the parent setter keeps the world
		// position; setting the offset first would turn it into a world position.
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		made.SetActive(active);
		return made;
	}

	public static void LoadingScene() {
		Make("Loading").AddComponent<Loading>();
		// SoundManager, MusicManager, AdsInappManager and CrossPromotion are children of this
		// object, and LoadLevel unloads by root, so if this root is kept they stay with it.
		var global = Make("GlobalGameObject");
		var globalScript = global.AddComponent<GlobalGameObject>();
		globalScript.clickSound = new AudioClip("click");
		globalScript.bucksSpentAudio = new AudioClip("bucks spent");
		globalScript.bucksAddedAudio = new AudioClip("bucks added");
		global.AddComponent<AndroidNativeExampleBase>();
		var sound = Make("SoundManager", global);
		sound.AddComponent<AudioSource>();
		// The SoundManager starts out holding the click clip.
		sound.AddComponent<SoundManager>().soundToPlay = globalScript.clickSound;
		Make("MusicManager", global).AddComponent<AudioSource>();
		Make("AdsInappManager", global).AddComponent<AdsInappManager>();
		Make("CrossPromotion", global).AddComponent<CrossPromotion>();
	}

	/// <summary>Each level's spawn point is at its origin, and its ending point 300 ahead and 300 right of it.</summary>
	public static void RaceScene() {
		var manager = Make("ScriptManager");
		var logic = manager.AddComponent<GameLogic>();
		logic.timer = Make("Timer", Make("TimerPanel")).AddComponent<Text>();
		logic.levelsContainer = Make("Levels");
		for (int i = 1; i <= 10; i++) {
			// Levels sit 1000 apart along x and start inactive, so level i's spawn point is at
			// (1000·i, 0, 0).
			var level = Make("Level_" + i, logic.levelsContainer, 1000 * i, 0, 0, false);
			Make("SpawnPoint", level);
			Make("Ending Point", level, 300, 213, 300);
			Make("road segment A", level, 0, 199, 100);
			Make("block A", level, 20, 200, 150);
			Make("Obstacle", level, -20, 200, 200);
		}
		logic.carYangle = new float[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90 };
		logic.cars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// All three cars start inactive at the origin, with no parent.
			logic.cars[i] = Make("Car" + (i + 1), null, 0, 0, 0, false);
			logic.cars[i].AddComponent<RCCCarControllerV2>();
			logic.cars[i].AddComponent<CollisionChecker>();
			// The arrow is a child 3 above its car, so it moves with the car.
			Make("Arrow", logic.cars[i], 0, 3, 0).AddComponent<LookAtTargetController>();
		}
		var camera = Make("Main Camera", null, 0, 215, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<RCCCarCamera>();
		// The pause panel starts hidden.
		manager.AddComponent<MainGameUIManager>().pauseGameObject = Make("PausePanel", null, 0, 0, 0, false).AddComponent<Image>();
	}

	/// <summary>The camera starts short of its resting spot (757.7, 215.1, -329.4), turned 60 degrees.</summary>
	public static void MenuScene() {
		var manager = Make("SelectCarManager").AddComponent<SelectCarManager>();
		manager.SelectCar = Make("SelectCar");
		manager.carStatus = Make("CarStatus", manager.SelectCar).AddComponent<Text>();
		manager.LevelSelect = Make("LevelSelect");
		// The mode panel starts hidden; the selection and level panels start shown.
		manager.modeSelect = Make("modeSelect", null, 0, 0, 0, false);
		manager.Cars = new GameObject[3];
		manager.movingCars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			manager.Cars[i] = Make("Car" + (i + 1), null, 0, 0, 0, false);
			manager.movingCars[i] = Make("MovingCar" + (i + 1));
		}
		manager.prevArrow = Make("PrevArrow");
		manager.nextArrow = Make("NextArrow");
		// The camera is placed at (750, 216, -335) with a yaw of 60.
		manager.mainCam = Make("Main Camera", null, 750, 216, -335);
		manager.mainCam.transform.localEulerAngles = new Vector3(0, 60, 0);
		manager.mainCam.AddComponent<Camera>();
	}

	public static void LevelFailedScene() {
		var screen = Make("LevelFailed").AddComponent<LevelFailed>();
		screen.timeSpentText = Make("TimeSpent", screen.gameObject).AddComponent<Text>();
		screen.currentBucksText = Make("CurrentBucks", screen.gameObject).AddComponent<Text>();
	}
}
