// The start: does the engine's part (loads the scenes, steps the frames, delivers the finish
// trigger as physics would) and presses the buttons a player would, for one career race.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main() {
		// Scenes.Load only queues the scene and then steps one frame, so the menu's Awake and
		// Start have run before GuiManger is looked up.
		Scenes.Load("MainMenu");
		GuiManger gui = Scenes.Find<GuiManger>();
		Console.WriteLine("Scene " + Engine.scene + ": panel " + Scenes.Shown(gui.NavPanels) + ", total " + PlayerPrefs.GetInt("total"));
		// tap, play and career are pressed in the order a player would, and after each press the
		// shown panel is printed.
		foreach (string button in new[] { "tap", "play", "career" }) {
			gui.NavButtons(button);
			Console.WriteLine("Pressed " + button + ": panel " + Scenes.Shown(gui.NavPanels));
		}
		gui.levelsload(1);
		Console.WriteLine("Level 1: panel " + Scenes.Shown(gui.NavPanels));
		gui.SelectedBike(0);
		Console.WriteLine("Bike 0: panel " + Scenes.Shown(gui.NavPanels));
		// The scene switch happens only in a later frame, so Until keeps stepping until
		// Engine.scene reads Levels.
		gui.SelectedChar(0);
		Console.WriteLine("Rider 0: panel " + Scenes.Shown(gui.NavPanels) + " (loading)");

		Scenes.Until(() => Engine.scene == "Levels");
		// One more frame runs in the race scene before the shown track, bike and rider are read.
		Engine.Step();
		GameManager game = Scenes.Find<GameManager>();
		int track = Scenes.Shown(game.Tracks);
		Console.WriteLine("Scene " + Engine.scene + ": track " + track + ", stage 0 shown " + game.Tracks[track].transform.GetChild(0).gameObject.activeSelf + ", bike " + Scenes.Shown(game.PlayerBikesT3) + ", rider " + Scenes.Shown(game.Player1T3));

		Bike_AI opponent = Scenes.Find<Bike_AI>();
		// Each pass waits for the opponent's waypoint index to change and prints where that
		// happened. The loop ends once its lap count reaches 1, and any single wait longer than
		// 4500 frames throws.
		while (opponent.lap < 1) {
			int waypoint = opponent.currentWaypoint;
			Scenes.Until(() => opponent.currentWaypoint != waypoint);
			Console.WriteLine("Opponent passed waypoint " + waypoint + " at " + opponent.transform.position + ", lap " + opponent.lap);
		}

		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// The finish is delivered by hand: every behaviour on the first active object tagged
		// Player gets OnTriggerEnter with the lcom zone's collider.
		player.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("lcom").GetComponent<Collider>());
		Console.WriteLine("Player's bike reached the finish");
		Scenes.Until(() => game.Panel[0].activeSelf);
		Console.WriteLine("Win screen: score " + game.levelscore.text + ", total " + game.totalscore.text + ", opponents left " + GameObject.FindGameObjectsWithTag("Opponents").Length);
		Scenes.Until(() => Time.timeScale == 0f);

		// Nav(5) is expected to leave for MainMenu. The old scene's objects are destroyed on load,
		// so GuiManger is looked up again.
		game.Nav(5);
		Scenes.Until(() => Engine.scene == "MainMenu");
		gui = Scenes.Find<GuiManger>();
		// Counts the interactable buttons among the 16 level buttons.
		int open = Enumerable.Range(0, 16).Count(i => gui.levels.transform.GetChild(i).GetComponent<UnityEngine.UI.Button>().interactable);
		Console.WriteLine("Scene " + Engine.scene + ": panel " + Scenes.Shown(gui.NavPanels) + ", levels open " + open + ", total " + gui.TotalScore.text);
	}
}
