// The host's part: what the engine would load from the project's scene files, built in code
// ("MainMenu" and "Levels"), with blank placeholders for the art. The tests build their scenes here too.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Any other name builds nothing, which leaves the new scene empty once the old one is cleared.
	/// </summary>
	public static void Build(string name) {
		if (name == "MainMenu") Menu();
		else if (name == "Levels") Race();
	}

	/// <summary>Loads a scene as the engine does and runs its first frame.</summary>
	public static void Load(string name) {
		// build is set on every load because Engine.Step calls it by name when it swaps scenes.
		// LoadScene only queues the name, and the one Step that follows clears the old scene,
		// builds the new one and runs its Awake, Start and first Update.
		Engine.build = Build;
		SceneManager.LoadScene(name);
		Engine.Step();
	}

	/// <summary>Steps frames until done, or fails after a simulated minute and a half.</summary>
	public static void Until(Func<bool> done) {
		// done is checked before each frame, so a condition that is already true steps nothing. At
		// most 4501 frames run, and 4500 × 0.02 s = 90 s at timeScale 1. Frames still count while
		// time is frozen.
		for (int frame = 0; !done(); frame++) {
			if (frame > 4500) throw new TimeoutException("never happened");
			Engine.Step();
		}
	}

	/// <summary>
	/// Looks only at components of active objects and returns the first that is a T, or null when
	/// there is none.
	/// </summary>
	public static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	/// <summary>Index of the first active object, or -1.</summary>
	public static int Shown(GameObject[] all) { return Array.FindIndex(all, g => g.activeSelf); }

	/// <summary>
	/// Makes n objects named name0, name1 and so on under parent, all inactive unless active is
	/// set.
	/// </summary>
	public static GameObject[] Objects(string name, int n, bool active = false, Transform parent = null) {
		GameObject[] all = new GameObject[n];
		for (int i = 0; i < n; i++) {
			all[i] = new GameObject(name + i);
			all[i].transform.parent = parent;
			all[i].SetActive(active);
		}
		return all;
	}

	static GameObject Make(string name, Vector3 position, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// The Button starts with interactable false, so a button built here stays locked until the
	/// menu's code sets it.
	/// </summary>
	static GameObject Button(string name) {
		GameObject g = new GameObject(name);
		g.AddComponent<Button>();
		return g;
	}

	static Text Label(string name) { return new GameObject(name).AddComponent<Text>(); }

	/// <summary>A trigger box on layer 8.</summary>
	static GameObject Zone(string tag, Vector3 position) {
		GameObject g = Make(tag, position, tag);
		g.layer = 8;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(30f, 5f, 2f);
		return g;
	}

	/// <summary>
	/// Makes a child object at the bike's position, tagged tag, whose renderer gets that many blank
	/// Material slots.
	/// </summary>
	static Renderer Paint(string tag, int materials, Transform bike) {
		GameObject g = Make(tag, bike.position, tag);
		g.transform.parent = bike;
		Renderer r = g.AddComponent<Renderer>();
		r.materials = new Material[materials];
		for (int i = 0; i < materials; i++) r.materials[i] = new Material();
		return r;
	}

	/// <summary>A bike with its drive and the wheel transforms that Bike_AI reads.</summary>
	static BikeControl Bike(string name, string tag) {
		GameObject g = Make(name, Vector3.zero, tag);
		g.AddComponent<Rigidbody>();
		g.AddComponent<AudioSource>();
		BikeControl bike = g.AddComponent<BikeControl>();
		bike.bikeWheels.wheels.AxleFront = Make("AxleFront", new Vector3(0f, 0.5f, 0.8f)).transform;
		bike.bikeWheels.wheels.wheelFront = Make("wheelFront", new Vector3(0f, 0.4f, 0.8f)).transform;
		bike.bikeWheels.wheels.AxleFront.parent = g.transform;
		bike.bikeWheels.wheels.wheelFront.parent = g.transform;
		g.AddComponent<PositionMatch>();
		return bike;
	}

	static void Menu() {
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>();
		GuiManger gui = menu.AddComponent<GuiManger>();
		// Nine panels with panel 0 shown, six bikes and five riders. Sound and unlock buttons
		// start shown, and select buttons start hidden.
		gui.NavPanels = Objects("NavPanel", 9);
		gui.NavPanels[0].SetActive(true);
		gui.Bikes = Objects("Bike", 6);
		gui.Char = Objects("Char", 5);
		gui.inappSwitch = Objects("inappSwitch", 1);
		gui.SoundBtn = Objects("SoundBtn", 2, true);
		gui.BikeUnlockButton = Objects("BikeUnlock", 6, true);
		gui.BikeSelectButton = Objects("BikeSelect", 6);
		gui.CharUnlockButton = Objects("CharUnlock", 5, true);
		gui.CharSelectButton = Objects("CharSelect", 5);
		gui.TotalScore = Label("TotalScore");
		gui.inappScore = Label("inappScore");
		gui.mainscore = Label("mainscore");
		gui.charscore = Label("charscore");
		gui.levels = new GameObject("levels");
		// Sixteen level buttons, each with three active children. MenuTests counts a level as open
		// only when child 2 is hidden.
		for (int i = 0; i < 16; i++) {
			GameObject level = Button("Level" + (i + 1));
			level.transform.parent = gui.levels.transform;
			Objects("Part", 3, true, level.transform);
		}
		gui.Btn = new AudioClip();
		gui.vroom = new AudioClip();
		// Index 0 is the race button and index 1 is its lock object.
		gui.DragRaceBtn = new[] { Button("DragRace"), new GameObject("DragRaceLock") };
		gui.QuickRaceBtn = new[] { Button("QuickRace"), new GameObject("QuickRaceLock") };
		gui.BikeNavLeft = new GameObject("BikeNavLeft");
		gui.BikeNavRight = new GameObject("BikeNavRight");
		gui.CharNavLeft = new GameObject("CharNavLeft");
		gui.CharNavRight = new GameObject("CharNavRight");
		gui.unlockalllevelsbtn = new GameObject("unlockalllevels");
		gui.removeads = new GameObject("removeads");
		new GameObject("Purchaser").AddComponent<Purchaser>();
	}

	static void Race() {
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.txt1 = new Texture();
		game.txt2 = new Texture();
		game.txt3 = new Texture();
		game.txt4 = new Texture();
		game.txt5 = new Texture();
		// Five tracks with four stages each. The drag bike below becomes a fifth child of track 4,
		// after its stages, so GetChild(0) stays stage 0.
		game.Tracks = Objects("Track", 5);
		foreach (GameObject track in game.Tracks) Objects("Stage", 4, false, track.transform);
		// The drag track brings its own bike.
		Bike("DragBike", "Player").transform.parent = game.Tracks[4].transform;
		// The ten track sets: two player bikes (bikes 0-4, bike 5), and five riders for each.
		for (int t = 1; t <= 10; t++) {
			GameObject[] bikes = new GameObject[2];
			for (int b = 0; b < 2; b++) {
				bikes[b] = Bike("PlayerBikeT" + t + "_" + b, "Player").gameObject;
				Paint("bikebody", 3, bikes[b].transform);
				Paint("steer", 2, bikes[b].transform);
				bikes[b].SetActive(false);
			}
			// Fills the public fields PlayerBikesT1 to PlayerBikesT10, Player1T1 and the rest by
			// name. A missing field makes GetField return null and SetValue throw.
			typeof(GameManager).GetField("PlayerBikesT" + t).SetValue(game, bikes);
			typeof(GameManager).GetField("Player1T" + t).SetValue(game, Objects("Rider1T" + t + "_", 5));
			typeof(GameManager).GetField("Player2T" + t).SetValue(game, Objects("Rider2T" + t + "_", 5));
		}
		// Twenty-four camera views, all shown. Of the four panels below, only panel 3 starts
		// shown.
		game.CameraView = Objects("CameraView", 24, true);
		game.Panel = Objects("Panel", 4);
		game.Panel[3].SetActive(true);
		game.Score = Objects("Score", 3);
		game.Gearing = new GameObject("Gearing");
		game.Gearing.SetActive(false);
		game.Button = new GameObject("Button");
		game.BrakeBtn1 = new GameObject("BrakeBtn1");
		game.BrakeBtn2 = new GameObject("BrakeBtn2");
		game.BrakeBtn2.SetActive(false);
		game.camera = new GameObject("RaceCamera");
		game.camera.AddComponent<Camera>();
		game.camera.SetActive(false);
		game.levelscore = Label("levelscore");
		game.quickscore = Label("quickscore");
		game.dragscore = Label("dragscore");
		game.totalscore = Label("totalscore");
		// A second camera, tagged Camera, separate from the race camera that GameManager holds.
		Make("RearCamera", Vector3.zero, "Camera").AddComponent<Camera>();

		Make("PlayerPos", new Vector3(-3f, 0f, 0f), "PlayerPos");
		Make("1Pos", new Vector3(3f, 0f, 0f), "1Pos");

		// One opponent on a square loop of four waypoints, starting by the last one.
		GameObject opponent = Bike("oppo1", "Opponents").gameObject;
		opponent.AddComponent<BoxCollider>();
		opponent.AddComponent<Computer_Car_Script>();
		opponent.AddComponent<Bike_AI>();
		// The waypoints form a square of side 150, so one lap is 600 units. The opponent starts at
		// the origin, which is the fourth waypoint.
		RCC_AIWaypointsContainer route = new GameObject("Waypoints").AddComponent<RCC_AIWaypointsContainer>();
		foreach (Vector3 p in new[] { new Vector3(0f, 0f, 150f), new Vector3(150f, 0f, 150f), new Vector3(150f, 0f, 0f), Vector3.zero })
			route.waypoints.Add(Make("Waypoint", p).transform);

		// lcom at z 20 and Brake at z 100 lie on the first leg, from the origin to (0, 0, 150).
		// Close at (150, 0, 100) lies on the third leg, and the gate at z -100 lies outside the
		// square.
		Zone("lcom", new Vector3(0f, 0f, 20f));
		Zone("Brake", new Vector3(0f, 0f, 100f)).AddComponent<Brake>();
		Zone("Close", new Vector3(150f, 0f, 100f));
		GameObject gate = Make("QuickLoopGate", new Vector3(0f, 0f, -100f));
		gate.AddComponent<BoxCollider>();
		OpponetsGeneration loop = gate.AddComponent<OpponetsGeneration>();
		loop.LoopOn = new GameObject("LoopOn");
		loop.LoopOn.SetActive(false);
		loop.Blockage = new GameObject("Blockage");
		loop.Agay = new GameObject("Agay");
		// Agay's box is disabled, so Physics.Raycast skips it until something enables it.
		loop.Agay.AddComponent<BoxCollider>().enabled = false;
	}
}
