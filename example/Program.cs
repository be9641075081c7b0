// The example plays the engine's part for src/PlayerController.cs and no more: it loads the scene
// in code, as the scene file would hold it, fills the script's public fields as the inspector
// would, sends Awake and Start, then passes time, presses skip and delivers contacts as told.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Game {
	public const string Usage = "usage: dotnet run --project example -- [KEY=VALUE ...] (Level, Mode, FreeMode, MissionCheck), then one command a line on standard input: wait SECONDS | skip | enter TAG";
	public GameObject Bike;
	public PlayerController Controller;

	public static int Main (string[] args) {
		var game = Load (args);
		if (game == null) {
			Console.WriteLine (Usage);
			return 2;
		}
		Console.WriteLine (game.State ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine (game.Command (line) ? game.State () : Usage);
		}
		return 0;
	}

	/// <summary>
	/// Saves the KEY=VALUE integers, loads the scene and sends Awake and Start to the bike; null
	/// when an argument is not KEY=VALUE.
	/// </summary>
	public static Game Load (params string[] args) {
		Engine.Reset ();
		foreach (var arg in args) {
			var pair = arg.Split ('=');
			int value;
			if (pair.Length != 2 || !int.TryParse (pair [1], out value)) {
				return null;
			}
			PlayerPrefs.SetInt (pair [0], value);
		}
		var game = new Game { Bike = new GameObject ("Bike") };
		var controller = game.Controller = game.Bike.AddComponent<PlayerController> ();
		game.Bike.AddComponent<Rigidbody> ();
		game.Bike.AddComponent<RMCRealisticMotorcycleController> ();
		controller.Player = Child (game.Bike, "Player", true);
		Child (controller.Player, "Rain", false);
		Child (controller.Player, "VolumeSteam", false);

		controller.MainCanvas = new GameObject ("MainCanvas");
		var playUi = Child (controller.MainCanvas, "PlayUi", true);
		controller.TimeText = Child (playUi, "Time", true).AddComponent<Text> ();
		controller.CoinText = Child (playUi, "CoinCounter", false).AddComponent<Text> ();
		controller.CoinTextLevel = Child (playUi, "CoinCounter1", false).AddComponent<Text> ();
		controller.SkipPanel = Child (controller.MainCanvas, "SkipPanel", false);
		controller.InstructionPanel = Child (controller.MainCanvas, "InstructionPanel", false);
		controller.FreeInstructionPanel = Child (controller.MainCanvas, "FreeInstructionPanel", false);
		controller.LevelCompletePanel = Child (controller.MainCanvas, "LevelCompletePanel", false);
		controller.LevelFailedPanel = Child (controller.MainCanvas, "LevelFailedPanel", false);
		controller.PopImages = Enumerable.Range (0, 8).Select (i => Child (controller.MainCanvas, "Pop" + i, false)).ToArray ();

		controller.Levels = Enumerable.Range (1, 15).Select (i => {
			var level = Child (null, "Level" + i, false);
			Child (level, "Camera", false);
			return level;
		}).ToArray ();
		controller.LevelStartPosition = Enumerable.Range (0, 11).Select (i => {
			var point = new GameObject ("StartPoint" + i);
			point.transform.position = new Vector3 (i * 100, 0, i * 10);
			point.transform.rotation = new Quaternion (0, i / 10f, 0, 1);
			return point;
		}).ToArray ();
		controller.CityCoins = Enumerable.Range (0, 4).Select (i => Child (null, "CityCoins" + i, false)).ToArray ();

		game.Bike.SendMessage ("Awake");
		game.Bike.SendMessage ("Start");
		return game;
	}

	static GameObject Child (GameObject parent, string name, bool active) {
		var child = new GameObject (name);
		child.transform.parent = parent?.transform;
		child.SetActive (active);
		return child;
	}

	/// <summary>
	/// Carries out one command line; false, with nothing changed, for a line it does not know.
	/// </summary>
	public bool Command (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		decimal seconds;
		if (words.Length == 2 && words [0] == "wait" && decimal.TryParse (words [1], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out seconds)) {
			Engine.Advance (seconds);
		} else if (words.Length == 1 && words [0] == "skip") {
			Controller.OnCliCkSkip ();
		} else if (words.Length == 2 && words [0] == "enter") {
			Enter (words [1]);
		} else {
			return false;
		}
		return true;
	}

	/// <summary>
	/// The bike touches a new object with this tag, made as coins, the finish and the markers are.
	/// </summary>
	public GameObject Enter (string tag) {
		var other = new GameObject (tag) { tag = tag };
		other.AddComponent<AudioSource> ().enabled = false;
		other.AddComponent<MeshRenderer> ();
		Bike.SendMessage ("OnTriggerEnter", other.AddComponent<BoxCollider> ());
		return other;
	}

	/// <summary>
	/// The objects under MainCanvas that are active with all their parents, by name.
	/// </summary>
	public List<string> Shown () {
		var shown = new List<string> ();
		AddShown (Controller.MainCanvas.transform, shown);
		return shown;
	}

	static void AddShown (Transform parent, List<string> shown) {
		foreach (Transform child in parent) {
			if (child.gameObject.activeSelf) {
				shown.Add (child.gameObject.name);
				AddShown (child, shown);
			}
		}
	}

	public string State () {
		var level = Controller.Levels.FirstOrDefault (candidate => candidate.activeSelf);
		return string.Join (" ",
			"time=" + Engine.Now.ToString ("0.#######", CultureInfo.InvariantCulture),
			"shown=" + string.Join (",", Shown ()),
			"Time=" + Controller.TimeText.text,
			"CoinCounter=" + Controller.CoinText.text,
			"CoinCounter1=" + Controller.CoinTextLevel.text,
			"level=" + (level == null ? "none" : level.name + " camera=" + On (level.transform.Find ("Camera").gameObject.activeSelf)),
			"bike=" + Bike.transform.position,
			"rain=" + On (Controller.Player.transform.Find ("Rain").gameObject.activeSelf),
			"steam=" + On (Controller.Player.transform.Find ("VolumeSteam").gameObject.activeSelf),
			"CityCoins=" + Controller.CityCoins.Count (coins => coins.activeSelf),
			"controller=" + On (Bike.GetComponent<RMCRealisticMotorcycleController> ().enabled),
			"rigidbody=" + (Bike.GetComponent<Rigidbody> ().constraints == RigidbodyConstraints.FreezeAll ? "frozen" : "free"),
			"timeScale=" + Time.timeScale.ToString (CultureInfo.InvariantCulture),
			"volume=" + AudioListener.volume.ToString (CultureInfo.InvariantCulture),
			"MissionCheck=" + PlayerPrefs.GetInt ("MissionCheck"));
	}

	static string On (bool value) {
		return value ? "on" : "off";
	}
}
