using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh run of the example's scenes: scene 0 has loaded the menu (scene 2).
/// </summary>
public abstract class Game {

	protected readonly StringWriter output = new StringWriter();

	protected Game() {
		Application.Quit();
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Application.BuildScene = Scenes.Build;
		// Loading must put time back to normal speed.
		Time.timeScale = 0.5f;
		Application.LoadLevel(0);
		Application.RunFrame(0);
	}

	protected static void Wait(double seconds) => Scenes.Wait(seconds);

	protected static void Hit(GameLogic race, string name) {
		race.currentCar.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(name) });
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>Loads the race as the menus leave it and runs its first frame.</summary>
	protected static GameLogic Race(int level = 1, int car = 0, int freeplay = 0, int control = 0) {
		PlayerPrefs.SetInt("levelSelected", level);
		PlayerPrefs.SetInt("carSelected", car);
		PlayerPrefs.SetInt("freeplayMode", freeplay);
		PlayerPrefs.SetInt("controlSelected", control);
		Application.LoadLevel(1);
		Application.RunFrame(0);
		return Find<GameLogic>("ScriptManager");
	}

	protected static RCCCarControllerV2 Controller(GameLogic race) => race.currentCar.GetComponent<RCCCarControllerV2>();

	protected static GameObject Child(GameObject parent, string name) {
		foreach (Transform child in parent.transform)
			if (child.name == name)
				return child.gameObject;
		return null;
	}
}
