using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The tests share the engine's scene and the scripts' statics, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared state: a fresh install (no PlayerPrefs), the scripts' statics at
/// their first values and the store not started.
/// </summary>
public abstract class Fresh
{
	protected Fresh() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		AudioListener.pause = false;
		GuiManger.LevelNum = GuiManger.DragMode = GuiManger.QuickMode = GuiManger.PBike = GuiManger.PChar = 0;
		GuiManger.cash = GuiManger.reward = GuiManger.freecash = false;
		GameManager.Lwin = GameManager.lose = GameManager.leveldone = false;
		GameManager.counter = 0;
		BikeControl.PlayerWin = BikeControl.QuickLoop = false;
		Bike_AI.quickRm = false;
		Brake.targetSpeed = 0f;
		UnityPurchasing.paid = false;
		typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>Runs the action and returns what it wrote to the player's log.</summary>
	protected static string Log(Action action) {
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try { action(); } finally { Console.SetError(error); }
		return log.ToString();
	}

	protected static GuiManger Menu() {
		Scenes.Load("MainMenu");
		return Scenes.Find<GuiManger>();
	}

	/// <summary>The race scene after its first frame and the player's bike's first frame.</summary>
	protected static GameManager Race() {
		Scenes.Load("Levels");
		Engine.Step();
		return Scenes.Find<GameManager>();
	}

	protected static int[] ActiveIndexes(GameObject[] all) { return Enumerable.Range(0, all.Length).Where(i => all[i].activeSelf).ToArray(); }

	protected static Collider Zone(string tag) { return GameObject.FindGameObjectWithTag(tag).GetComponent<Collider>(); }

	protected static void Steps(int frames) {
		for (int i = 0; i < frames; i++) Engine.Step();
	}
}
