/*
 * Drives the race scene through GameManager's public members and the static mode fields on
 * GuiManger. It checks which track, stage, bike, rider and paint open, what the pause buttons do,
 * how a win or loss writes scores and streaks to PlayerPrefs, and the camera switches. Each test
 * sets the static modes before calling Race(), so the values read when the scene opens decide what
 * it shows. Later blocks inside one test reset the modes they changed before opening the next
 * race.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race scene "Levels": GameManager (jobs R1-R6).</summary>
public class RaceTests : Fresh
{
	/// <summary>
	/// Returns the indexes of a track's first four children that are active. The stage checks
	/// expect exactly one.
	/// </summary>
	static int[] ActiveStages(GameObject track) { return Enumerable.Range(0, 4).Where(i => track.transform.GetChild(i).gameObject.activeSelf).ToArray(); }

	[Fact]
	public void R1_CareerRaceOpensItsTrackBikeRiderAndPaint() {
		GuiManger.LevelNum = 1;
		GuiManger.PBike = 1;
		GuiManger.PChar = 2;
		// Time scale starts at zero so the check further down shows that opening the race sets it
		// back to 1.
		Time.timeScale = 0f;
		GameManager game = Race();
		Assert.Equal(new[] { 2 }, ActiveIndexes(game.Tracks));
		Assert.Equal(new[] { 0 }, ActiveStages(game.Tracks[2]));
		Assert.Equal(new[] { 0 }, ActiveIndexes(game.PlayerBikesT3));
		Assert.Equal(new[] { 2 }, ActiveIndexes(game.Player1T3));
		Assert.Empty(ActiveIndexes(game.Player2T3));
		Assert.All(game.BikeRender.materials.Concat(game.SteerRender.materials), m => Assert.Same(game.txt2, m.mainTexture));
		// The Camera-tagged camera is the one R6 switches as the rear view. A career race opens
		// with it off and the game's own camera on at a far plane of 200.
		Assert.False(GameObject.FindGameObjectWithTag("Camera").GetComponent<Camera>().enabled);
		Assert.True(game.camera.activeSelf);
		Assert.Equal(200f, game.camera.GetComponent<Camera>().far);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(game.Gearing.activeSelf);
	}

	[Fact]
	public void R1_EachCareerLevelOpensItsOwnTrackAndStageWithItsScore() {
		(int track, int stage)[] levels = { (2, 0), (1, 0), (0, 0), (2, 1), (0, 1), (3, 0), (1, 1), (0, 2), (2, 2), (3, 1), (1, 2), (0, 3), (2, 3), (3, 2), (1, 3), (3, 3) };
		// Count of Player-tagged objects per track index: tracks 0 and 1 carry one, tracks 2 and 3
		// carry four.
		int[] bikes = { 1, 1, 4, 4 };
		for (int level = 1; level <= 16; level++) {
			GuiManger.LevelNum = level;
			GameManager game = Race();
			(int track, int stage) = levels[level - 1];
			Assert.Equal(new[] { track }, ActiveIndexes(game.Tracks));
			Assert.Equal(new[] { stage }, ActiveStages(game.Tracks[track]));
			Assert.Equal(500 + 500 * level, game.Levelscore);
			Assert.Equal(bikes[track], GameObject.FindGameObjectsWithTag("Player").Length);
		}
	}

	[Fact]
	public void R1_DragModeWinsOverALeftoverLevelAndQuickRacePicksATrack() {
		GuiManger.DragMode = 1;
		GuiManger.LevelNum = 5;
		GameManager game = Race();
		Assert.Equal(new[] { 4 }, ActiveIndexes(game.Tracks));
		Assert.True(game.Gearing.activeSelf);
		// Drag mode ignores LevelNum 5: only the drag score of 500 is set and the level score
		// stays 0.
		Assert.Equal((500, 0), (game.DragScore, game.Levelscore));
		Assert.True(GameObject.FindGameObjectWithTag("Camera").GetComponent<Camera>().enabled);

		GuiManger.DragMode = 0;
		GuiManger.LevelNum = 0;
		GuiManger.QuickMode = 2;
		GuiManger.PBike = 5;
		GuiManger.PChar = 4;
		game = Race();
		int track = ActiveIndexes(game.Tracks).Single();
		Assert.InRange(track, 0, 2);
		Assert.Equal(new[] { 3 }, ActiveStages(game.Tracks[track]));
		Assert.Equal(700, game.QuickScore);
		// Bike and rider arrays are numbered per track from 1, so track 0 is read from
		// PlayerBikesT1 and Player2T1. A quick race activates its rider in the Player2 array.
		GameObject[] bikes = (GameObject[])typeof(GameManager).GetField("PlayerBikesT" + (track + 1)).GetValue(game);
		GameObject[] riders = (GameObject[])typeof(GameManager).GetField("Player2T" + (track + 1)).GetValue(game);
		Assert.Equal(new[] { 1 }, ActiveIndexes(bikes));
		Assert.Equal(new[] { 4 }, ActiveIndexes(riders));
		Assert.Null(game.BikeRender);
	}

	[Fact]
	public void R1_BikesZeroToFourGetTheirOwnPaint() {
		GuiManger.LevelNum = 3;
		for (int bike = 0; bike <= 4; bike++) {
			GuiManger.PBike = bike;
			GameManager game = Race();
			// PBike 0 to 4 selects txt1 to txt5 in that order.
			Texture paint = new[] { game.txt1, game.txt2, game.txt3, game.txt4, game.txt5 }[bike];
			Assert.All(game.BikeRender.materials.Concat(game.SteerRender.materials), m => Assert.Same(paint, m.mainTexture));
		}
	}

	[Fact]
	public void R2_ControlChangeSwapsArrowAndTiltAndTheBrakeButtons() {
		GuiManger.LevelNum = 1;
		GameManager game = Race();
		Assert.True(game.Button.activeSelf);
		game.ControlChange();
		// The flags and buttons are checked only after one frame has run.
		Engine.Step();
		Assert.True(GameManager.Tilt && !GameManager.Arrow);
		Assert.False(game.Button.activeSelf);
		Assert.True(game.BrakeBtn2.activeSelf && !game.BrakeBtn1.activeSelf);
		game.ControlChange();
		Engine.Step();
		Assert.True(GameManager.Arrow && !GameManager.Tilt);
		Assert.True(game.Button.activeSelf);
		Assert.True(game.BrakeBtn1.activeSelf && !game.BrakeBtn2.activeSelf);
	}

	[Fact]
	public void R3_PauseMenuButtons() {
		GuiManger.LevelNum = 2;
		GameManager game = Race();
		// Nav(1) shows panel 2 and pauses; Nav(2) shows panel 3 and resumes at full speed; Nav(7)
		// leaves the panels as they were.
		game.Nav(1);
		Assert.Equal(new[] { 2 }, ActiveIndexes(game.Panel));
		Assert.True(Time.timeScale < 0.001f);
		game.Nav(2);
		Assert.Equal(new[] { 3 }, ActiveIndexes(game.Panel));
		Assert.Equal(1f, Time.timeScale);
		game.Nav(7);
		Assert.Equal(new[] { 3 }, ActiveIndexes(game.Panel));

		GameManager.Lwin = true;
		// Nav(3) clears Lwin and, after a frame, reloads Levels with a new GameManager.
		game.Nav(3);
		Assert.False(GameManager.Lwin);
		Engine.Step();
		Assert.Equal("Levels", Engine.scene);
		Assert.NotSame(game, Scenes.Find<GameManager>());

		GuiManger.QuickMode = 2;
		// Nav(4) goes to MainMenu, clearing QuickMode and leveldone but keeping LevelNum at 2.
		Scenes.Find<GameManager>().Nav(4);
		Engine.Step();
		Assert.Equal("MainMenu", Engine.scene);
		Assert.Equal((0, 2, false), (GuiManger.QuickMode, GuiManger.LevelNum, GameManager.leveldone));

		// Nav(5) marks the level done in a career race. In drag mode it clears DragMode instead
		// and leaves leveldone false.
		Race().Nav(5);
		Assert.True(GameManager.leveldone);
		GameManager.leveldone = false;
		GuiManger.LevelNum = 0;
		GuiManger.DragMode = 1;
		Race().Nav(5);
		Assert.Equal((false, 0), (GameManager.leveldone, GuiManger.DragMode));
	}

	[Fact]
	public void R4_ThePlayerReachingTheFinishWinsAfter0_3Seconds() {
		PlayerPrefs.SetInt("total", 500);
		PlayerPrefs.SetInt("strcar", 2);
		GuiManger.LevelNum = 2;
		GameManager game = Race();
		// Entering the lcom zone sets Lwin at once, but the win panel and the score writes only
		// come several frames later.
		GameObject.FindGameObjectWithTag("Player").SendMessage("OnTriggerEnter", Zone("lcom"));
		Assert.True(GameManager.Lwin);
		Steps(10);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Opponents"));
		Assert.False(BikeControl.PlayerWin);
		Assert.False(game.Panel[0].activeSelf);
		Scenes.Until(() => game.Panel[0].activeSelf);
		// Level 2 scores 500 + 500 × 2 = 1500, which is added to the stored 500 for 2000. The
		// levels value becomes 2 and the car streak rises from 2 to 3.
		Assert.Equal(2000, PlayerPrefs.GetInt("total"));
		Assert.Equal((2, 3), (PlayerPrefs.GetInt("levels"), PlayerPrefs.GetInt("strcar")));
		Assert.Equal(("1500", "2000"), (game.levelscore.text, game.totalscore.text));
		Assert.True(game.Score[0].activeSelf);
		Assert.False(GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>().enabled);
		// After the win the race freezes, and the lose panel never shows.
		Scenes.Until(() => Time.timeScale == 0f);
		Assert.False(game.Panel[1].activeSelf);
	}

	/// <summary>
	/// Opens a race, sets Lwin directly instead of using a finish trigger, and waits for the win
	/// panel.
	/// </summary>
	static GameManager Win() {
		GameManager game = Race();
		GameManager.Lwin = true;
		Scenes.Until(() => game.Panel[0].activeSelf);
		return game;
	}

	[Fact]
	public void R4_AWinAddsTheModesScoreAndKeepsTheBestLevel() {
		// Totals build up across the four wins: level 3 adds 2000, the quick race 700 (2700), the
		// drag race 500 (3200) and level 16 adds 8500 (11700). The levels value reads 5
		// throughout.
		PlayerPrefs.SetInt("levels", 5);
		GuiManger.LevelNum = 3;
		GameManager game = Win();
		Assert.Equal((5, 2000), (PlayerPrefs.GetInt("levels"), PlayerPrefs.GetInt("total")));

		GuiManger.LevelNum = 0;
		GuiManger.QuickMode = 2;
		game = Win();
		// Score panel 0 belongs to career, 1 to quick and 2 to drag. The quick win raises strcar
		// to 1 and the drag win raises strdrag to 1.
		Assert.True(game.Score[1].activeSelf && !game.Score[0].activeSelf);
		Assert.Equal((2700, 1), (PlayerPrefs.GetInt("total"), PlayerPrefs.GetInt("strcar")));

		GuiManger.QuickMode = 0;
		GuiManger.DragMode = 1;
		game = Win();
		Assert.True(game.Score[2].activeSelf);
		Assert.Equal((3200, 1), (PlayerPrefs.GetInt("total"), PlayerPrefs.GetInt("strdrag")));

		GuiManger.DragMode = 0;
		GuiManger.LevelNum = 16;
		game = Win();
		Assert.Equal((5, 11700), (PlayerPrefs.GetInt("levels"), PlayerPrefs.GetInt("total")));
	}

	[Fact]
	public void R5_AnOpponentLeavingTheFinishFirstLoses() {
		PlayerPrefs.SetInt("strcar", 2);
		PlayerPrefs.SetInt("strdrag", 4);
		PlayerPrefs.SetInt("total", 900);
		GuiManger.LevelNum = 1;
		GameManager game = Race();
		// An opponent leaving the lcom zone ends the race as a loss. The car streak drops to 0
		// while the drag streak and the total stay unchanged.
		GameObject.FindGameObjectWithTag("Opponents").SendMessage("OnTriggerExit", Zone("lcom"));
		Scenes.Until(() => game.Panel[1].activeSelf);
		Assert.False(game.Panel[0].activeSelf);
		Assert.Equal((0, 4, 900), (PlayerPrefs.GetInt("strcar"), PlayerPrefs.GetInt("strdrag"), PlayerPrefs.GetInt("total")));
		Scenes.Until(() => Time.timeScale == 0f);
	}

	[Fact]
	public void R5_ADragLossResetsOnlyTheDragStreak() {
		PlayerPrefs.SetInt("strcar", 2);
		PlayerPrefs.SetInt("strdrag", 4);
		GuiManger.DragMode = 1;
		GameManager game = Race();
		// Setting lose directly takes the loss path; in drag mode only strdrag resets.
		GameManager.lose = true;
		Scenes.Until(() => game.Panel[1].activeSelf);
		Assert.Equal((2, 0), (PlayerPrefs.GetInt("strcar"), PlayerPrefs.GetInt("strdrag")));
	}

	[Fact]
	public void R6_RearCameraAndSkipCamera() {
		GuiManger.LevelNum = 1;
		GameManager game = Race();
		Camera rear = GameObject.FindGameObjectWithTag("Camera").GetComponent<Camera>();
		// ReverCamOn and ReverCamOff switch the Camera-tagged camera. SkipCamera on a fresh race
		// leaves only view 23 active.
		game.ReverCamOn();
		Assert.True(rear.enabled);
		game.ReverCamOff();
		Assert.False(rear.enabled);
		game.SkipCamera();
		Assert.Equal(new[] { 23 }, ActiveIndexes(game.CameraView));
	}
}
