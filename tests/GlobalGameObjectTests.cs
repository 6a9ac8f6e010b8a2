using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GlobalGameObjectTests {

	readonly StringWriter output = new StringWriter();

	public GlobalGameObjectTests() {
		Application.Quit();
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	static GlobalGameObject Global() {
		var global = new GameObject("GlobalGameObject");
		var script = global.AddComponent<GlobalGameObject>();
		script.clickSound = new AudioClip("click");
		script.bucksAddedAudio = new AudioClip("bucks added");
		script.bucksSpentAudio = new AudioClip("bucks spent");
		var sound = new GameObject("SoundManager");
		sound.transform.parent = global.transform;
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>().soundToPlay = script.clickSound;
		Application.RunFrame(0.1f);
		return script;
	}

	[Fact]
	public void DefaultsAreWrittenOnFirstLaunchOnlyAndOneCopyStays() {
		var first = Global();
		Assert.Equal(100, PlayerPrefs.GetInt("CurrentCash"));
		Assert.Equal(80f, PlayerPrefs.GetFloat("Level1Time"));
		Assert.Equal(1, PlayerPrefs.GetInt("car2Locked"));
		PlayerPrefs.SetInt("CurrentCash", 7);

		var second = Global();
		Assert.Null(second.gameObject.GetComponent<GlobalGameObject>());
		Assert.Equal(7, PlayerPrefs.GetInt("CurrentCash"));

		Application.BuildScene = level => { };
		Application.LoadLevel(2);
		Assert.Same(first, GameObject.Find("GlobalGameObject").GetComponent<GlobalGameObject>());
	}

	[Fact]
	public void CashChangesWithTheBucksSoundAndTheClickSoundIsPutBack() {
		var global = Global();
		global.addBucks(500);
		Assert.Equal(600, PlayerPrefs.GetInt("CurrentCash"));
		global.removeBucks(250);
		Assert.Equal(350, PlayerPrefs.GetInt("CurrentCash"));
		Assert.Equal("sound: bucks added\nsound: bucks spent\n", output.ToString().Replace("\r", ""));
		Assert.Same(global.clickSound, GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay);
	}
}
