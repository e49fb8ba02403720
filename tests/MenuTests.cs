/*
 * Drives the MainMenu scene's GuiManger and Purchaser through the methods its buttons call.
 * Results are checked in PlayerPrefs, in GuiManger's static fields, in which panels and carousel
 * items are active, and in the text logged meanwhile. Tests use the helpers inherited from Fresh:
 * Menu, Log, Steps and ActiveIndexes. Values are set in PlayerPrefs or static fields before
 * Menu(), and the assertions expect the scene's start-up to have read them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene "MainMenu": GuiManger and Purchaser (jobs M1-M12).</summary>
public class MenuTests : Fresh
{
	/// <summary>
	/// A level counts as open only when its button is interactable and its third child is hidden.
	/// Scenes.Menu builds all three children active, so the menu's start-up must change both.
	/// </summary>
	static bool Open(GuiManger gui, int level) {
		Transform button = gui.levels.transform.GetChild(level);
		return button.GetComponent<Button>().interactable && !button.GetChild(2).gameObject.activeSelf;
	}

	[Fact]
	public void M1_StartShowsBalanceOpensLevelsAndPostsScore() {
		PlayerPrefs.SetInt("total", 5000);
		PlayerPrefs.SetInt("levels", 6);
		PlayerPrefs.SetInt("removeads", 3);
		// With leveldone true the menu must open on panel 3 and then clear the flag, as the last
		// two assertions check.
		GameManager.leveldone = true;
		string log = Log(() => Menu());
		GuiManger gui = Scenes.Find<GuiManger>();

		Assert.Equal(new[] { "5000", "5000", "5000", "5000" }, new[] { gui.TotalScore.text, gui.inappScore.text, gui.mainscore.text, gui.charscore.text });
		// With levels at 6, the seven levels 0 to 6 must be open and level 7 closed. Quick race
		// opens at this count, but drag race does not.
		Assert.True(Enumerable.Range(0, 7).All(i => Open(gui, i)));
		Assert.False(Open(gui, 7));
		Assert.True(gui.QuickRaceBtn[0].GetComponent<Button>().interactable);
		Assert.False(gui.DragRaceBtn[0].GetComponent<Button>().interactable);
		Assert.Equal(2, PlayerPrefs.GetInt("Bike0"));
		Assert.Equal(2, PlayerPrefs.GetInt("Char0"));
		Assert.True(gui.BikeSelectButton[0].activeSelf);
		Assert.Contains("score 5000", log);
		Assert.Contains("unlock ACHIEVEMENT_ID_13", log);
		Assert.DoesNotContain("ACHIEVEMENT_ID_12", log);
		Assert.False(gui.removeads.activeSelf);
		Assert.True(gui.unlockalllevelsbtn.activeSelf);
		Assert.Equal(3, Scenes.Shown(gui.NavPanels));
		Assert.False(GameManager.leveldone);
	}

	[Fact]
	public void M1_LevelThresholds() {
		// A level count of 8 opens drag race and hides its lock. With leveldone false, the menu
		// stays on panel 0.
		PlayerPrefs.SetInt("levels", 8);
		GuiManger gui = Menu();
		Assert.True(gui.DragRaceBtn[0].GetComponent<Button>().interactable);
		Assert.False(gui.DragRaceBtn[1].activeSelf);
		Assert.Equal(0, Scenes.Shown(gui.NavPanels));

		// At 16 every level is open and the unlock-all-levels button is hidden.
		PlayerPrefs.SetInt("levels", 16);
		gui = Menu();
		Assert.True(Enumerable.Range(0, 16).All(i => Open(gui, i)));
		Assert.True(gui.DragRaceBtn[0].GetComponent<Button>().interactable);
		Assert.False(gui.unlockalllevelsbtn.activeSelf);
	}

	[Fact]
	public void M2_NavAndBackButtonsSwitchPanels() {
		GuiManger gui = Menu();
		(string button, bool back, int panel)[] steps = {
			("tap", false, 1), ("exit", false, 7), ("no", false, 1), ("play", false, 2), ("bck", true, 1),
			("inapp", false, 6), ("bck", true, 1), ("play", false, 2), ("career", false, 3), ("bck1", true, 2) };
		foreach (var step in steps) {
			if (step.back) gui.BackBtns(step.button); else gui.NavButtons(step.button);
			Assert.Equal(new[] { step.panel }, ActiveIndexes(gui.NavPanels));
		}
		// Back from quick race returns to panel 2. After a bike is picked, bck3 must show panel 4
		// again and hide panel 8.
		gui.QuickRace(2);
		gui.BackBtns("bck2");
		Assert.Equal(2, Scenes.Shown(gui.NavPanels));
		gui.QuickRace(2);
		gui.SelectedBike(0);
		gui.BackBtns("bck3");
		Assert.True(gui.NavPanels[4].activeSelf && !gui.NavPanels[8].activeSelf);
		Assert.Contains("Quit", Log(() => gui.NavButtons("yes")));
	}

	[Fact]
	public void M3_CarouselsShowOneBikeAndRiderAndHideTheEndArrows() {
		GuiManger gui = Menu();
		Assert.Equal(0, Scenes.Shown(gui.Bikes));
		Assert.False(gui.BikeNavLeft.activeSelf);
		// Five plus presses walk the six bikes from 0 to 5, and four charplus presses walk the
		// five riders from 0 to 4. The checks are made after one frame, and at each end the right
		// arrow must be hidden.
		for (int i = 0; i < 5; i++) gui.NavButtons("plus");
		for (int i = 0; i < 4; i++) gui.NavButtons("charplus");
		Engine.Step();
		Assert.Equal(new[] { 5 }, ActiveIndexes(gui.Bikes));
		Assert.Equal(new[] { 4 }, ActiveIndexes(gui.Char));
		Assert.False(gui.BikeNavRight.activeSelf);
		Assert.False(gui.CharNavRight.activeSelf);
		// One step back from each end shows bike 4 and rider 3, with all four arrows visible.
		gui.NavButtons("negative");
		gui.NavButtons("charnegative");
		Engine.Step();
		Assert.Equal(4, Scenes.Shown(gui.Bikes));
		Assert.Equal(3, Scenes.Shown(gui.Char));
		Assert.True(gui.BikeNavLeft.activeSelf && gui.BikeNavRight.activeSelf && gui.CharNavLeft.activeSelf && gui.CharNavRight.activeSelf);
	}

	[Fact]
	public void M4_UnlockingSpendsTheBalance() {
		PlayerPrefs.SetInt("total", 50000);
		GuiManger gui = Menu();
		// Bike 2 costs 15000 and rider 1 costs 7000 (see the next test's price table), so 50000 -
		// 15000 - 7000 leaves 28000. The label is checked only after a frame.
		gui.BikeUnlock(2);
		gui.CharUnlock(1);
		Assert.Equal(28000, PlayerPrefs.GetInt("total"));
		Assert.Equal(2, PlayerPrefs.GetInt("Bike2"));
		Assert.Equal(2, PlayerPrefs.GetInt("Char1"));
		Assert.True(gui.BikeSelectButton[2].activeSelf && !gui.BikeUnlockButton[2].activeSelf);
		Assert.True(gui.CharSelectButton[1].activeSelf && !gui.CharUnlockButton[1].activeSelf);
		Engine.Step();
		Assert.Equal("28000", gui.TotalScore.text);
	}

	[Fact]
	public void M4_EachUnlockCostsItsPriceAndTooFewCoinsChangeNothing() {
		GuiManger gui = Menu();
		// Prices start at bike 1 and rider 1. One coin short must change neither the item's pref
		// nor the balance, and the exact price must leave 0 coins and mark the item 2.
		int[] bikes = { 7000, 15000, 20000, 30000, 35000 };
		int[] riders = { 7000, 15000, 20000, 30000 };
		for (int i = 0; i < bikes.Length; i++) {
			PlayerPrefs.SetInt("total", bikes[i] - 1);
			gui.BikeUnlock(i + 1);
			Assert.Equal(0, PlayerPrefs.GetInt("Bike" + (i + 1)));
			Assert.Equal(bikes[i] - 1, PlayerPrefs.GetInt("total"));
			PlayerPrefs.SetInt("total", bikes[i]);
			gui.BikeUnlock(i + 1);
			Assert.Equal(2, PlayerPrefs.GetInt("Bike" + (i + 1)));
			Assert.Equal(0, PlayerPrefs.GetInt("total"));
		}
		for (int i = 0; i < riders.Length; i++) {
			PlayerPrefs.SetInt("total", riders[i] - 1);
			gui.CharUnlock(i + 1);
			Assert.Equal(0, PlayerPrefs.GetInt("Char" + (i + 1)));
			PlayerPrefs.SetInt("total", riders[i]);
			gui.CharUnlock(i + 1);
			Assert.Equal(2, PlayerPrefs.GetInt("Char" + (i + 1)));
			Assert.Equal(0, PlayerPrefs.GetInt("total"));
		}
	}

	[Fact]
	public void M5_SoundChoiceIsStoredAndAppliedAtStart() {
		GuiManger gui = Menu();
		// Soundon pauses the listener and stores 2. Reloading the menu with the listener unpaused
		// must pause it again from that stored 2, and Soundoff then stores 3.
		gui.sound("Soundon");
		Assert.True(AudioListener.pause);
		Assert.Equal(2, PlayerPrefs.GetInt("sound"));
		AudioListener.pause = false;
		gui = Menu();
		Assert.True(AudioListener.pause);
		Assert.True(gui.SoundBtn[1].activeSelf && !gui.SoundBtn[0].activeSelf);
		gui.sound("Soundoff");
		Assert.False(AudioListener.pause);
		Assert.Equal(3, PlayerPrefs.GetInt("sound"));
		Assert.True(gui.SoundBtn[0].activeSelf && !gui.SoundBtn[1].activeSelf);
	}

	[Fact]
	public void M6_LinksOpenStorePagesAndShareHandsThePageOn() {
		GuiManger gui = Menu();
		// Each of the six buttons must log one OpenURL line, and all six pages must be different.
		string[] pages = new[] { "rateus", "more", "endless", "parking", "fish", "sniper" }
			.Select(button => Log(() => gui.NavButtons(button)).Trim()).ToArray();
		Assert.All(pages, page => Assert.StartsWith("OpenURL https://play.google.com/store/", page));
		Assert.Equal(6, pages.Distinct().Count());
		Assert.StartsWith("Share: ", Log(() => gui.NavButtons("share")));
	}

	[Fact]
	public void M7_RewardedVideoAndFreeCashRaiseTheirFlags() {
		GuiManger gui = Menu();
		// reward raises cash but not reward. The reward flag is raised only by calling Reward.
		Assert.Contains("Unity_AdmobRewardedVideoAd", Log(() => gui.NavButtons("reward")));
		Assert.True(GuiManger.cash && !GuiManger.reward);
		gui.Reward();
		Assert.True(GuiManger.reward);
		gui.NavButtons("free");
		Assert.True(GuiManger.freecash);
	}

	[Fact]
	public void M8_InAppOpensThePanelAndTheCoinSectionForCoin() {
		GuiManger gui = Menu();
		gui.inApp("other");
		Assert.True(gui.NavPanels[6].activeSelf);
		Assert.False(gui.inappSwitch[0].activeSelf);
		gui.inApp("coin");
		Assert.True(gui.inappSwitch[0].activeSelf);
	}

	[Fact]
	public void M9_CareerRaceLoadsLevels2_5SecondsAfterTheRider() {
		GuiManger gui = Menu();
		// 120 frames of 0.02 s make 2.4 s, which is short of the 2.5 s in the test's name, so the
		// scene must still be MainMenu. Until then waits for Levels.
		gui.levelsload(3);
		gui.SelectedBike(2);
		gui.SelectedChar(1);
		Assert.True(gui.NavPanels[5].activeSelf);
		Steps(120);
		Assert.Equal("MainMenu", Engine.scene);
		Scenes.Until(() => Engine.scene == "Levels");
		Assert.Equal((3, 2, 1), (GuiManger.LevelNum, GuiManger.PBike, GuiManger.PChar));
	}

	[Fact]
	public void M10_QuickRaceGoesThroughBikeAndRider() {
		GuiManger.LevelNum = 4;
		GuiManger gui = Menu();
		// QuickRace must set QuickMode to its argument and reset LevelNum from 4 to 0.
		gui.QuickRace(2);
		Assert.True(gui.NavPanels[4].activeSelf);
		Assert.Equal((2, 0), (GuiManger.QuickMode, GuiManger.LevelNum));
		gui.SelectedBike(5);
		gui.SelectedChar(3);
		Scenes.Until(() => Engine.scene == "Levels");
		Assert.Equal((5, 3), (GuiManger.PBike, GuiManger.PChar));
	}

	[Fact]
	public void M11_DragRaceLoadsLevelsWithOnlyDragMode() {
		GuiManger.LevelNum = 4;
		GuiManger.QuickMode = 2;
		GuiManger gui = Menu();
		// DragRace must clear LevelNum and QuickMode, set to 4 and 2 above, and show panel 5 at
		// once, with no bike or rider step.
		gui.DragRace(1);
		Assert.True(gui.NavPanels[5].activeSelf);
		Assert.Equal((1, 0, 0), (GuiManger.DragMode, GuiManger.LevelNum, GuiManger.QuickMode));
		Steps(120);
		Assert.Equal("MainMenu", Engine.scene);
		Scenes.Until(() => Engine.scene == "Levels");
	}

	[Fact]
	public void M12_StoreStartsAndAnUnpaidPurchaseGrantsNothing() {
		// The Purchaser is created without a frame, so its Start has not run and the store is not
		// initialized.
		Purchaser notStarted = new GameObject("Purchaser").AddComponent<Purchaser>();
		Assert.Contains("RestorePurchases FAIL. Not initialized.", Log(notStarted.RestorePurchases));
		Assert.Contains("OnInitialized: PASS", Log(() => Menu()));
		// paid is false here, so the store answers OnPurchaseFailed and grants neither coins nor
		// ad removal.
		string log = Log(() => Scenes.Find<Purchaser>().PurchaseItems("thirdcash"));
		Assert.Contains("OnPurchaseFailed", log);
		Assert.Equal(0, PlayerPrefs.GetInt("total"));
		Assert.Equal(0, PlayerPrefs.GetInt("removeads"));
	}

	[Fact]
	public void M12_EachPaidProductGrantsItsOwn() {
		Menu();
		Purchaser store = Scenes.Find<Purchaser>();
		UnityPurchasing.paid = true;
		// removeads stores 3 and must leave levels alone. unlockalllevels then stores 15 and
		// raises the static flag.
		store.PurchaseItems("removeads");
		Assert.Equal(3, PlayerPrefs.GetInt("removeads"));
		Assert.Equal(0, PlayerPrefs.GetInt("levels"));
		store.PurchaseItems("unlockalllevels");
		Assert.Equal(15, PlayerPrefs.GetInt("levels"));
		Assert.True(Purchaser.unlockalllevels);
		int total = 0;
		// The coin packs add up, so the running total must read 40000, then 130000, then 330000.
		foreach ((string item, int coins) in new[] { ("firstcash", 40000), ("secondcash", 90000), ("thirdcash", 200000) }) {
			store.PurchaseItems(item);
			total += coins;
			Assert.Equal(total, PlayerPrefs.GetInt("total"));
		}
	}
}
