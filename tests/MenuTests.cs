// The menu (scene 0): jobs M1 to M10 of the job list, then the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using FS = StartFactory.FactoryState;
using CS = StartFactory.ChooseRobotState;

/// <summary>
/// xUnit builds a new instance for every test, so the Game constructor resets Host before each
/// test. Dispose then restores the lite flag and fails the test if Host.errors holds anything.
/// </summary>
public class MenuTests : Game, IDisposable {
	/// <summary>
	/// This is read when the instance is built, before any test body runs, so a test that sets
	/// isLite cannot carry it into the tests after it.
	/// </summary>
	readonly bool lite = IronSlaysMain.isLite;

	public void Dispose() {
		IronSlaysMain.isLite = lite;
		Assert.Empty(Host.errors);
	}

	// The start run afresh with another pay method (its second argument).
	static void MenuWith(ItemMallManager.AndroidPayMethod pay) {
		// This resets as the constructor does, but with the given pay method set before the scenes
		// are registered. Unlike the constructor, it leaves IronSlaysMain.isGameOvered and
		// Player.lives as they are.
		Host.Reset();
		Scenes.payMethod = pay;
		Scenes.Register();
		Menu();
	}

	/// <summary>
	/// This opens the robot screen and waits the 1.5 s that M4 shows the category buttons need
	/// before they are shown.
	/// </summary>
	static void Robots() { Do("touch StartButton", "wait 1.5"); }
	/// <summary>
	/// This matches any log line in the whole run that contains the text, not only the latest line.
	/// </summary>
	static bool Logged(string text) { return Host.log.Any(l => l.Contains(text)); }
	/// <summary>
	/// The value is 0 when the key was never saved in this run.
	/// </summary>
	static int Saved(string key) { return PlayerPrefs.GetInt(key, 0); }

	[Fact]
	public void M1_OpenShowsLogoAndStartLeadsToChooseRobot() {
		Menu();
		// The menu opens on the logo screen. Start switches to robot choice at once, and the logo
		// and start button are gone on that same step.
		Assert.Equal(FS.Open, Factory.GetFactoryState());
		Assert.Equal("background", Shown("Background"));
		Assert.Equal("Logo", Shown("Logo"));
		Assert.Equal("StartButton", Shown("StartButton"));
		Do("touch StartButton");
		Assert.Equal(FS.ChooseRobot, Factory.GetFactoryState());
		Assert.Null(Shown("Logo"));
		Assert.Null(Shown("StartButton"));
		Assert.NotNull(Shown("robot_money_label"));
	}

	[Fact]
	public void M2_EscapeAsksToQuit() {
		Menu();
		// Escape hides the start button and logo behind the quit pane. No restores them, and Yes
		// ends the run through Host.quit.
		Do("key Escape");
		Assert.Equal("QuitGamePane", Shown("QuitGamePane"));
		Assert.Null(Shown("StartButton"));
		Assert.Null(Shown("Logo"));
		Do("touch QuitGamePane/QuitNoButton");
		Assert.Null(Shown("QuitGamePane"));
		Assert.Equal("StartButton", Shown("StartButton"));
		Do("key Escape", "touch QuitGamePane/QuitYesButton");
		Assert.True(Host.quit);

		// With China Mobile, Escape quits straight away through that channel's exit and never
		// shows the quit pane.
		MenuWith(ItemMallManager.AndroidPayMethod.CM);
		Do("key Escape");
		Assert.True(Logged("China Mobile: exit game"));
		Assert.True(Host.quit);
		Assert.Null(Shown("QuitGamePane"));
	}

	[Fact]
	public void M3_LeaderboardSignsInThenShowsOnIPhoneOnly() {
		// The platform is set before Menu builds the scene. On the later Google Market run,
		// without it, no object named LeaderboardButton exists at all.
		Host.SetPlatform(RuntimePlatform.IPhonePlayer);
		Menu();
		Assert.NotNull(Shown("LeaderboardButton"));
		// The first touch only signs in. The leaderboard itself ("totalscore, AllTime") is logged
		// only on the second touch.
		Do("touch LeaderboardButton");
		Assert.True(Logged("signed in"));
		Assert.False(Logged("totalscore"));
		Do("touch LeaderboardButton");
		Assert.True(Logged("totalscore, AllTime"));
		// The button stays on the achievement screen but goes once the robot screen is chosen. Two
		// frames pass after each state change before it is checked.
		Factory.SetFactoryState(FS.Achievement);
		Frames(2);
		Assert.NotNull(Shown("LeaderboardButton"));
		Factory.SetFactoryState(FS.ChooseRobot);
		Frames(2);
		Assert.Null(Shown("LeaderboardButton"));

		MenuWith(ItemMallManager.AndroidPayMethod.GOOGLE_MARKET);
		Assert.DoesNotContain(Host.Objects(), g => g.name == "LeaderboardButton");
	}

	[Fact]
	public void M4_CategoryButtonsSlideInAndOpenTheirCategory() {
		Menu();
		Do("touch StartButton");
		// Right after Start the category buttons are not yet shown; the 1.5 s wait brings them in.
		Assert.Null(Shown("NewChooseBodyButton"));
		Do("wait 1.5");
		string[] buttons = { "Body", "Main", "Booster", "SubA", "SubB", "Core" };
		foreach (string b in buttons) Assert.NotNull(Shown("NewChoose" + b + "Button"));
		Assert.NotNull(Shown("choose_icon_body"));
		Assert.Null(Shown("CategoryTitle"));
		// Opening a category hides all six buttons and their icon. It shows the title, the slots
		// and the buy icons, with no cost label yet.
		Do("touch NewChooseBodyButton");
		Assert.Equal(CS.Body, Factory.GetChooseRobotState());
		foreach (string b in buttons) Assert.Null(Shown("NewChoose" + b + "Button"));
		Assert.Null(Shown("choose_icon_body"));
		foreach (string s in new[] { "CategoryTitle", "SelectionSlot0", "SelectionSlot2", "choose_icon_buymoney", "choose_icon_buyenegy1" })
			Assert.NotNull(Shown(s));
		Assert.Null(Shown("cost_label"));
		// Closed while the show room slides in: it goes back off screen at once.
		Do("wait 0.5", "touch SelectionSlot0", "touch EquipPane/QuitNoButton");
		Assert.Null(Shown("ShowRoom"));

		// After 1.5 s more, the booster icon switches category directly, and by the next 1.5 s the
		// show room is on screen.
		Do("wait 1.5", "touch choose_icon_booster", "wait 1.5");
		Assert.Equal(CS.Booster, Factory.GetChooseRobotState());
		Assert.NotNull(Shown("ShowRoom"));
	}

	[Fact]
	public void M5_HintsShowFiveSecondsOnceUntilTheMenuLeavesRobotAndMap() {
		Menu();
		Robots();
		// Menu() made both hints shown. Counting from the Start touch, the rotate hint is on at
		// 1.5 s and off at 1.5 + 4 = 5.5 s, and the scroll hint lasts 5 s from the body touch.
		Assert.NotNull(Shown("RotateLabel"));
		Do("wait 4");
		Assert.Null(Shown("RotateLabel"));
		Do("touch NewChooseBodyButton");
		Assert.NotNull(Shown("ScrollLabel"));
		Do("wait 5");
		Assert.Null(Shown("ScrollLabel"));
		// Opening the body category a second time shows no scroll hint, because each hint shows
		// once.
		Do("touch SelectionSlot0", "touch EquipPane/QuitNoButton", "touch NewChooseBodyButton");
		Assert.Null(Shown("ScrollLabel"));
		// Going to the map and back to robot choice does not re-arm the hints. Reaching auto aim
		// with two more OKs does, so both hints show again.
		Do("touch SelectionSlot0", "touch EquipPane/QuitNoButton", "touch OkButton");
		Factory.SetFactoryState(FS.ChooseRobot);
		Frames(2);
		Assert.Null(Shown("RotateLabel"));
		Do("touch OkButton", "touch OkButton");
		Factory.SetFactoryState(FS.ChooseRobot);
		Frames(2);
		Assert.NotNull(Shown("RotateLabel"));
		Do("touch NewChooseBodyButton");
		Assert.NotNull(Shown("ScrollLabel"));
	}

	[Fact]
	public void M6_AnUnlockedPartIsEquippedOnYes() {
		Menu();
		Robots();
		// Body slot 0 shows EquipRobotLabel and main-weapon slot 2 shows EquipOtherLabel. Either
		// answer closes the pane back to the Default category.
		Do("touch NewChooseBodyButton", "touch SelectionSlot0");
		Assert.NotNull(Shown("EquipRobotLabel"));
		Assert.Null(Shown("EquipOtherLabel"));
		Do("touch EquipPane/QuitNoButton");
		Assert.Equal(CS.Default, Factory.GetChooseRobotState());
		Assert.Null(Shown("EquipPane"));

		Do("touch NewChooseMainButton", "touch SelectionSlot2");
		Assert.NotNull(Shown("EquipOtherLabel"));
		Assert.Null(Shown("EquipRobotLabel"));
		Do("touch EquipPane/QuitYesButton");
		Assert.Equal(2, Robot.GetMainWeaponId());
		Assert.Equal(CS.Default, Factory.GetChooseRobotState());
		// No on another slot leaves the equipped main weapon at 2.
		Do("touch NewChooseMainButton", "touch SelectionSlot1", "touch EquipPane/QuitNoButton");
		Assert.Equal(2, Robot.GetMainWeaponId());
	}

	[Fact]
	public void M7_MallButtonGrantsOnlyAPaidPurchase() {
		Menu();
		Robots();
		// Without paying enabled, the purchase grants nothing: energy stays at its starting 5 and
		// itemmallCount at 0.
		Do("touch NewChooseBodyButton", "touch choose_icon_buyenegy1");
		Frames(3);
		Assert.Equal(5, IronSlaysMain.enegy);
		Assert.Equal(0, Saved("itemmallCount"));
		// Typed input reaches neither the saved record nor the parts.
		Assert.Throws<ArgumentException>(() => Do("send \"IronSlaysMain(Clone)\" UpdateEnegy 15"));
		Assert.Throws<ArgumentException>(() => Do("send \"RobotSelection(Clone)\" mainWeaponId 1"));
		Assert.Equal(5, IronSlaysMain.enegy);
		Assert.Equal(0, Robot.mainWeaponId);
		// With paying on, the same icon adds 15 energy (5 becomes 20), saves it and counts one
		// mall purchase.
		GoogleIAB.SetPaying(true);
		Do("touch choose_icon_buyenegy1");
		Frames(3);
		Assert.Equal(20, IronSlaysMain.enegy);
		Assert.Equal(20, Saved("enegy"));
		Assert.Equal(1, Saved("itemmallCount"));
	}

	[Fact]
	public void M8_OkLeadsThroughMapAndAutoAimIntoTheStage() {
		Menu();
		// OK from the achievement screen goes back to the logo screen. From robot choice, OK works
		// without the slide-in wait.
		Factory.SetFactoryState(FS.Achievement);
		Do("touch OkButton");
		Assert.Equal(FS.Open, Factory.GetFactoryState());
		Do("touch StartButton", "touch OkButton");
		Assert.Equal(FS.ChooseMap, Factory.GetFactoryState());
		foreach (string s in new[] { "MapSlot", "MapSlotLight", "MapLine", "map_money_label" }) Assert.NotNull(Shown(s));
		Assert.Null(Shown("ItemmallBuyPane"));
		// Each OK moves one screen on. The last one loads the stage and spends one energy, 5
		// becoming 4, which is also saved.
		Do("touch OkButton");
		Assert.Equal(FS.ChooseAutoAim, Factory.GetFactoryState());
		Assert.Null(Shown("MapSlot"));
		Do("touch OkButton");
		Assert.NotNull(GameObject.Find("StartStage"));
		Assert.Equal(4, IronSlaysMain.enegy);
		Assert.Equal(4, Saved("enegy"));
	}

	[Fact]
	public void M9_OldGatewayAnswersEachCall() {
		// The gateway is driven on its own, with one frame after each call. The expected list
		// shows that buying fails until paying is on, that one of the three skus is owned after
		// the purchase, and that only the first consume succeeds.
		OldGooglePaymentGateway gateway = new OldGooglePaymentGateway();
		List<string> got = new List<string>();
		gateway.Initialize("key", () => got.Add("supported"), e => got.Add(e));
		Frames(1);
		gateway.QueryInventory(ItemMallManager.skus, (p, s) => got.Add("owned " + p.Count + " of " + s.Count), e => got.Add(e));
		Frames(1);
		gateway.Purchase(ItemMallManager.skus[1], p => got.Add("bought"), e => got.Add("failed"));
		Frames(1);
		GoogleIAB.SetPaying(true);
		gateway.Purchase(ItemMallManager.skus[1], "payload", p => got.Add("bought " + (p.productId == ItemMallManager.skus[1])), e => got.Add("failed"));
		Frames(1);
		gateway.QueryInventory(ItemMallManager.skus, (p, s) => got.Add("owned " + p.Count + " of " + s.Count), e => got.Add(e));
		Frames(1);
		gateway.ConsumePurchase(ItemMallManager.skus[1], p => got.Add("consumed"), e => got.Add("not consumed"));
		Frames(1);
		gateway.ConsumePurchase(ItemMallManager.skus[1], p => got.Add("consumed"), e => got.Add("not consumed"));
		Frames(1);
		Assert.Equal(new[] { "supported", "owned 0 of 3", "failed", "bought True", "owned 1 of 3", "consumed", "not consumed" }, got);
	}

	[Fact]
	public void M10_WidgetsByPublicCall() {
		Host.SetScreen(800, 384);
		Menu();
		// The background is 512 wide and centred on the 800 screen: (800 - 512) / 2 = 144.
		Assert.Equal(new Rect(144, 0, 512, 384), Get<GUITexture>("Background").pixelInset);
		Do("send MapLine SetEarthTexture Factory");
		GUITexture line = Get<GUITexture>("MapLine");
		Assert.Equal("line_factory", line.texture.name);
		Assert.Equal(new Rect(20, -40, 60, 30), line.pixelInset);
		// A price label texture is set for 1.99, and 2.99 leaves that texture unchanged.
		Do("send USDLabel setLabel 1.99");
		Assert.Equal("usd_1_99", Get<GUITexture>("USDLabel").texture.name);
		Do("send USDLabel setLabel 2.99");
		Assert.Equal("usd_1_99", Get<GUITexture>("USDLabel").texture.name);
		// 160 pixels wide, re-centred on an 80-pixel texture: 40 pixels to the left.
		Do("touch StartButton", "wait 1.5", "touch NewChooseBodyButton", "send SelectionSubTitle SetSubTitleTexture sub_body");
		Assert.Equal("sub_body", Shown("SelectionSubTitle"));
		// 0.45 × 800 = 360 is the position, and 360 - 40 = 320 is the expected left edge, checked
		// to two decimal places.
		Assert.Equal(new Vector3(80, 40, 1), Find("SelectionSubTitle").transform.localScale);
		Assert.Equal(0.45f * 800 - 40, Get<GUITexture>("SelectionSubTitle").GetScreenRect().x, 2);
		// Calling the subtitle setter on a slot leaves the slot's own texture as it was.
		Get<SelectionSlot>("SelectionSlot0").SetSubTitleTexture(Scenes.Tex("sub_body", 120, 30));
		Assert.Equal("SelectionSlot0", Get<GUITexture>("SelectionSlot0").texture.name);
	}

	[Fact]
	public void SubWeaponsAndCoreNeedOneTwoAndThreeSlots() {
		// A booster list is saved before the menu starts. With the starting booster, only sub
		// weapon A opens; the SubB and core buttons and icons leave the category at Default, and
		// SubA is drawn pressed.
		PlayerPrefs.SetString("BoosterList", "1:1;");
		Menu();
		Robots();
		Do("touch NewChooseSubBButton", "touch NewChooseCoreButton", "touch choose_icon_subweaponb", "touch choose_icon_core");
		Assert.Equal(CS.Default, Factory.GetChooseRobotState());
		Assert.Equal("NewChooseSubBButton", Shown("NewChooseSubBButton"));
		Assert.Equal("NewChooseSubAButton_pressed", Shown("NewChooseSubAButton"));
		Do("touch NewChooseSubAButton");
		Assert.Equal(CS.SubWeaponA, Factory.GetChooseRobotState());
		// Closing the pane, waiting, then touching the icon of the open category keeps that
		// category.
		Do("touch SelectionSlot0", "touch EquipPane/QuitNoButton", "wait 1.5", "touch choose_icon_subweapona");
		Assert.Equal(CS.SubWeaponA, Factory.GetChooseRobotState());

		// Booster 1 has two slots.
		Do("touch SelectionSlot0", "touch EquipPane/QuitNoButton", "touch NewChooseBoosterButton", "touch SelectionSlot1", "touch EquipPane/QuitYesButton", "wait 1.5");
		// With booster 1 equipped, SubB opens but core still does not.
		Do("touch NewChooseCoreButton", "touch choose_icon_core");
		Assert.Equal(CS.Default, Factory.GetChooseRobotState());
		Do("touch NewChooseSubBButton");
		Assert.Equal(CS.SubWeaponB, Factory.GetChooseRobotState());
		Do("touch SelectionSlot0", "touch EquipPane/QuitNoButton", "wait 1.5", "touch choose_icon_subweaponb");
		Assert.Equal(CS.SubWeaponB, Factory.GetChooseRobotState());
	}

	[Fact]
	public void SavedPartLevelsApplyWhenTheMenuStartsAgain() {
		Stage();
		// The saved entries are written during the stage. Quitting through the pause menu loads
		// the menu again, and four frames match what Menu() waits.
		Main.UpdateSavedList(IronSlaysMain.SavedType.BoosterList, 0, 2, 0);
		Main.UpdateSavedList(IronSlaysMain.SavedType.CoreList, 1, 1, 0);
		Do("touch PauseButton", "touch PauseQuitButton", "touch ButtonYes");
		Assert.NotNull(GameObject.Find("StartFactory"));
		Frames(4);
		Robots();
		Do("touch NewChooseCoreButton");
		Assert.Equal(CS.Core, Factory.GetChooseRobotState());
		// Core 1 now has level 1, and its slot shows EquipOtherLabel, the label that M6 shows for
		// an unlocked part.
		Assert.Equal(1, Robot.GetAttrCore(1).enabledLevel);
		Do("touch SelectionSlot1");
		Assert.NotNull(Shown("EquipOtherLabel"));
	}

	[Fact]
	public void ALockedPartIsBoughtWithMoneyOrOpensTheBuyMoneyPane() {
		PlayerPrefs.SetInt("money", 150);
		Menu();
		Robots();
		// With 150 money, touching locked body slot 1 spends 100, leaving 50 (saved). It also
		// marks entry 1 of the body list and gives the part level 1, without any buy pane.
		Do("touch NewChooseBodyButton", "touch SelectionSlot1");
		Assert.Equal(50, IronSlaysMain.money);
		Assert.Equal(50, Saved("money"));
		Assert.Equal(1, Main.GetSavedList(IronSlaysMain.SavedType.BodyList)[1]);
		Assert.Equal(1, Robot.GetAttrBody(1).enabledLevel);
		Assert.Null(Shown("ItemmallBuyPane"));
		Assert.Null(Shown("cost_label"));

		// Main-weapon slot 1 cannot be bought with the 50 left. It opens the buy-money pane and
		// leaves money and the main-weapon list unchanged.
		Do("touch SelectionSlot1", "touch EquipPane/QuitNoButton", "touch NewChooseMainButton", "touch SelectionSlot1");
		Assert.Equal("label_buy_money", Shown("Label"));
		Assert.NotNull(Shown("cost_label"));
		Assert.Equal(50, IronSlaysMain.money);
		Assert.Equal(0, Robot.GetAttrMainWeapon(1).enabledLevel);
		Assert.Empty(Main.GetSavedList(IronSlaysMain.SavedType.MainWeaponList));
	}

	[Fact]
	public void OkGoesOnOnlyFromNoCategoryAndNotIntoAStageWithoutEnergy() {
		PlayerPrefs.SetInt("enegy", 0);
		Menu();
		Robots();
		// While a category is open, OK is not shown and neither touching nor clicking it changes
		// screen.
		Do("touch NewChooseBodyButton", "touch OkButton", "click OkButton");
		Assert.Null(Shown("OkButton"));
		Assert.Equal(FS.ChooseRobot, Factory.GetFactoryState());
		Do("touch SelectionSlot0", "touch EquipPane/QuitNoButton", "touch OkButton");
		Assert.Equal(FS.ChooseMap, Factory.GetFactoryState());
		// At 0 energy the map shows the buy-energy label. On auto aim, OK is hidden and cannot
		// start the stage, even through a sent state change, which throws.
		Assert.Equal("label_buy_energy", Shown("Label"));
		Do("touch OkButton");
		Assert.Equal(FS.ChooseAutoAim, Factory.GetFactoryState());
		Assert.Null(Shown("OkButton"));
		Do("touch OkButton", "click OkButton");
		Assert.Throws<ArgumentException>(() => Do("send StartFactory SetFactoryState EnterGameLevel"));
		Do("wait 3.5");
		Assert.Equal(FS.ChooseAutoAim, Factory.GetFactoryState());
		Assert.NotNull(GameObject.Find("StartFactory"));
		Assert.Equal(0, IronSlaysMain.enegy);
	}

	[Fact]
	public void LiteBuildGoesOnFromTheMapOnlyWithNoChoice() {
		// In the lite build the map's OK is hidden and does nothing unless mapType is NoChoice.
		// Dispose restores the flag.
		IronSlaysMain.isLite = true;
		Menu();
		Do("touch StartButton", "touch OkButton");
		Factory.mapType = StartFactory.ChooseMapType.Factory;
		Do("touch OkButton", "click OkButton");
		Assert.Equal(FS.ChooseMap, Factory.GetFactoryState());
		Assert.Null(Shown("OkButton"));
		Factory.mapType = StartFactory.ChooseMapType.NoChoice;
		Do("touch OkButton");
		Assert.Equal(FS.ChooseAutoAim, Factory.GetFactoryState());
	}

	[Fact]
	public void BuyPaneYesBuysMoneyOrEnergy() {
		PlayerPrefs.SetInt("enegy", 0);
		Menu();
		GoogleIAB.SetPaying(true);
		Robots();
		// With paying on, Yes on the pane opened from a locked slot grants 150000 money. The pane
		// opened by OK at 0 energy grants 15 energy, so two purchases are counted.
		Do("touch NewChooseBodyButton", "touch SelectionSlot1", "touch ItemmallBuyPane/YesButton");
		Frames(3);
		Assert.Null(Shown("ItemmallBuyPane"));
		Assert.Equal(150000, IronSlaysMain.money);
		Do("touch SelectionSlot0", "touch EquipPane/QuitNoButton", "touch OkButton", "touch ItemmallBuyPane/YesButton");
		Frames(3);
		Assert.Equal(15, IronSlaysMain.enegy);
		Assert.Equal(2, Saved("itemmallCount"));
	}

	[Fact]
	public void MallGrantsBySkuAndPayMethod() {
		Menu();
		GoogleIAB.SetPaying(true);
		Robots();
		// For Google Market, this sku gives both 150000 money and 15 energy, 5 becoming 20. The
		// money icon doubles the money to 300000.
		Do("touch NewChooseBodyButton", "touch choose_icon_buy_enegy_money");
		Frames(3);
		Assert.Equal(150000, IronSlaysMain.money);
		Assert.Equal(20, IronSlaysMain.enegy);
		Do("touch choose_icon_buymoney");
		Frames(3);
		Assert.Equal(300000, Saved("money"));
		Assert.Equal(2, Saved("itemmallCount"));

		// The same first sku grants energy with China Mobile. With Unicom it unlocks stage 1
		// instead and leaves money at 0 and energy at 5.
		MenuWith(ItemMallManager.AndroidPayMethod.CM);
		GoogleIAB.SetPaying(true);
		Factory.requestPurchase(ItemMallManager.skus[0]);
		Frames(3);
		Assert.Equal(15, Saved("enegy"));
		Assert.Equal(0, IronSlaysMain.money);

		MenuWith(ItemMallManager.AndroidPayMethod.UNICOM_VAC);
		GoogleIAB.SetPaying(true);
		Factory.requestPurchase(ItemMallManager.skus[0]);
		Frames(3);
		Assert.Equal(1, Main.UnlockedStage);
		Assert.Equal(0, IronSlaysMain.money);
		Assert.Equal(5, IronSlaysMain.enegy);
		Assert.Equal(1, Saved("itemmallCount"));
	}
}
