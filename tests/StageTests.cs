// The stage (scene 1): jobs S1 to S9, then the stage's rules, through the start's scenes and commands.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a fresh instance for each Fact and calls Dispose after it. So every test here also
/// fails if any script error reached Host.errors during its run, even when all its own asserts
/// passed.
/// </summary>
public class StageTests : Game, IDisposable {
	// No flow may throw inside the scripts.
	public void Dispose() { Assert.Empty(Host.errors); }

	/// <summary>
	/// The getter re-reads StageScript on every access instead of caching it. After a restart
	/// replaces the stage script, State reports the new script's state (Loading), not the destroyed
	/// one's.
	/// </summary>
	static StartStage.StageState State { get { return StageScript.GetStageState(); } }
	/// <summary>
	/// The body is spawned from a prefab, so its name carries Unity's "(Clone)" suffix. Each access
	/// looks it up again.
	/// </summary>
	static GameObject Body { get { return Find("RobotBody(Clone)"); } }
	/// <summary>
	/// Names are matched exactly, so "Gun01(Clone)" and "Gun03(Clone)" are told apart. The tests
	/// use this to check both that a part was spawned and that a swapped-out part is gone.
	/// </summary>
	static bool Exists(string name) { return Host.Objects().Any(g => g.name == name); }

	// A mob registers, is hit for all its hit points and goes on its next frame.
	static void Kill(string mob) {
		// Both commands go through one Do call: the mob is registered with StartStage first, and
		// then the 10-point hit from the body lands. In S3 one Kill is worth 100 score and 1 on
		// the kill counter.
		Do("send StartStage AddMob " + mob, "send " + mob + " HitBy RobotBody(Clone) 10 Gun");
	}

	// The saved record as the menu leaves it, before the stage loads.
	static IronSlaysMain Saved() {
		// Tests change the returned component before calling Stage(), so the stage reads those
		// saved values when it loads.
		return ((GameObject)UnityEngine.Object.Instantiate(Scenes.IronSlaysMainPrefab())).GetComponent<IronSlaysMain>();
	}

	[Fact]
	public void S1_StageStartsWithIntroThenPlay() {
		Host.LoadLevel(1);
		// One frame lets the stage's start code run; before it, the intro widgets are not yet
		// shown.
		Frames(1);
		Assert.Equal(StartStage.StageState.Loading, State);
		Assert.NotNull(Shown("BattleStartTitle"));
		Assert.Equal("1", Shown("StageNumber"));
		Assert.Null(Shown("MoveStick"));
		// The 3.5 second wait carries the stage past its intro, from Loading into Start, when the
		// sticks appear and the counters read zero.
		Do("wait 3.5");
		Assert.Equal(StartStage.StageState.Start, State);
		Assert.Null(Shown("BattleStartTitle"));
		Assert.NotNull(Shown("MoveStick"));
		Assert.NotNull(Shown("FireStick"));
		Assert.Equal("0", Shown("Score"));
		Assert.Equal("0", Shown("KillMobCount"));
		Assert.Equal("0", Shown("TotalMobCount"));
		Assert.Equal("5", Shown("EnergyCount"));
		// Body level 1 plus booster level 1 (one slot: sub weapon A only, no core).
		Player player = Body.GetComponent<Player>();
		// The values are compared as boxed object arrays, so each expected element must have the
		// field's exact type (int, float, int) for Equals to match. The values are armor 10, speed
		// 2, power 5.
		Assert.Equal(new object[] { 10, 2f, 5 }, new object[] { player.armor, player.speed, player.power });
		Assert.True(Exists("Booster01(Clone)") && Exists("Gun01(Clone)") && Exists("Sword01(Clone)") && Exists("ShoulderGunL01(Clone)"));
		Assert.False(Exists("ShoulderGunR01(Clone)"));
		Assert.Equal(5, Get<Gun>("Gun01(Clone)").gunProperty.power);
		Assert.Equal(3, Get<Gun>("ShoulderGunL01(Clone)").gunProperty.power);
	}

	[Fact]
	public void SavedLevelsApplyOnStart() {
		IronSlaysMain saved = Saved();
		// Booster and body entry 0 go to level 2, and main weapon entry 1 to level 1.
		saved.UpdateSavedList(IronSlaysMain.SavedType.BoosterList, 0, 2, 0);
		saved.UpdateSavedList(IronSlaysMain.SavedType.BodyList, 0, 2, 0);
		saved.UpdateSavedList(IronSlaysMain.SavedType.MainWeaponList, 1, 1, 0);
		Stage();
		// Booster level 2 has 3 slots: sub weapon B and the core load too.
		Assert.True(Exists("ShoulderGunL01(Clone)") && Exists("ShoulderGunR01(Clone)"));
		Player player = Body.GetComponent<Player>();
		// At level 2, armor 25, speed 4 and power 10, against 10, 2 and 5 at level 1 in S1.
		Assert.Equal(new object[] { 25, 4f, 10 }, new object[] { player.armor, player.speed, player.power });
		// The saved main weapon 1 is unlocked now, so it comes next.
		Do("touch ButtonChangeGun");
		// In S4 the same touch from change_gun_0 skips to change_gun_2, because weapon 1 is still
		// locked there.
		Assert.Equal("change_gun_1", Shown("ButtonChangeGun"));
	}

	[Fact]
	public void S2_PauseAndResume() {
		Stage();
		Assert.Null(Shown("PauseLabel"));
		Do("touch PauseButton");
		Assert.Equal(StartStage.StageState.Pause, State);
		// Pausing works by setting Unity's timeScale to 0, and resuming sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Shown("PauseLabel"));
		Assert.NotNull(Shown("ResumeButton"));
		Do("touch ResumeButton");
		Assert.Equal(StartStage.StageState.Start, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Shown("PauseLabel"));
		Assert.Null(Shown("ResumeButton"));
	}

	[Fact]
	public void PauseRules() {
		Host.LoadLevel(1);
		Frames(1);
		// The pause button is ignored during the intro, so the state stays Loading.
		Do("touch PauseButton");
		Assert.Equal(StartStage.StageState.Loading, State);
		Do("wait 3.5");
		// OnApplicationPause(false) leaves play running. With true it pauses just as the pause
		// button does.
		Host.Send(Find("StartStage"), "OnApplicationPause", false);
		Assert.Equal(StartStage.StageState.Start, State);
		Host.Send(Find("StartStage"), "OnApplicationPause", true);
		Assert.Equal(StartStage.StageState.Pause, State);
		// Escape while paused moves on to the Quit state with the quit prompt.
		Do("key Escape");
		Assert.Equal(StartStage.StageState.Quit, State);
		Assert.Equal("confirm_quit", Shown("Pause2Label"));
		// No at the prompt goes straight back to play, not to the pause menu, and restores
		// timeScale 1.
		Do("touch ButtonNo");
		Assert.Equal(StartStage.StageState.Start, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Shown("ButtonYes"));
		// From play, Escape pauses and asks to quit at once.
		Do("key Escape");
		Assert.Equal(StartStage.StageState.Quit, State);
		Assert.Equal(0f, Time.timeScale);
		// No first returns to play; pausing again and then touching restart brings up the same
		// Yes/No prompt with the restart text.
		Do("touch ButtonNo", "touch PauseButton", "touch PauseRestartButton");
		Assert.Equal("confirm_restart", Shown("Pause2Label"));
		Assert.NotNull(Shown("ButtonYes"));
		Do("touch ButtonNo");
		Assert.Equal(StartStage.StageState.Start, State);
		Assert.Equal(1f, Time.timeScale);
		// PendingRevive also stops time, and setting Start restarts it. So timeScale follows the
		// state set through SetStageState, not only the pause button.
		Do("send StartStage SetStageState PendingRevive");
		Assert.Equal(0f, Time.timeScale);
		Do("send StartStage SetStageState Start");
		Assert.Equal(1f, Time.timeScale);
		// After GameOver the pause button no longer changes the state.
		Do("send StartStage SetStageState GameOver", "touch PauseButton");
		Assert.Equal(StartStage.StageState.GameOver, State);
	}

	[Fact]
	public void YesRestartsOrQuitsSavingTheScore() {
		Stage();
		StartStage first = StageScript;
		Kill("Mob1");
		Do("touch PauseButton", "touch PauseRestartButton", "touch ButtonYes");
		// A destroyed UnityEngine.Object converts to false. This checks that the restart replaced
		// the old stage script, not just its state.
		Assert.False(first);
		Assert.Equal(StartStage.StageState.Loading, State);
		Assert.Equal(1f, Time.timeScale);
		// The first run's 100 score is added to money before the restart, and timeScale is back to
		// 1 although Yes was touched while paused.
		Assert.Equal(100, IronSlaysMain.money);
		Do("wait 3.5");
		Kill("Mob1");
		Do("key Escape", "touch ButtonYes");
		// Escape then Yes quits to the factory scene in state Open. The second run's 100 is added
		// on top: 100 + 100 = 200.
		Assert.Equal(StartFactory.FactoryState.Open, Factory.GetFactoryState());
		Assert.Equal(200, IronSlaysMain.money);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void S3_KillScoresAndCounts() {
		Stage();
		Kill("Mob1");
		Assert.Null(GameObject.Find("Mob1"));
		Assert.Equal(100, Player.score);
		Assert.Equal("100", Shown("Score"));
		Assert.Equal("1", Shown("KillMobCount"));
		// A hit of 3 leaves Mob2 alive but raises the combo to 2, counting the earlier kill of
		// Mob1 as 1.
		Do("send StartStage AddMob Mob2", "send Mob2 HitBy RobotBody(Clone) 3 Gun");
		Assert.Equal("2", Shown("ComboHitCount"));
		Assert.NotNull(GameObject.Find("Mob2"));
		// updatePlayerHitted clears the combo back to 0.
		Do("send StartStage updatePlayerHitted");
		Assert.Equal("0", Shown("ComboHitCount"));
		Do("send StartStage setStageTotalMobCount 20", "send StartStage BossDisplay");
		Assert.Equal("20", Shown("TotalMobCount"));
		Assert.NotNull(Shown("BossLabel"));
	}

	[Fact]
	public void ScoreIsCappedAtMaxMoney() {
		Stage();
		// Player.score is static and set directly. MAX_MONEY - 50 plus the kill's 100 would pass
		// the cap, so it clamps to MAX_MONEY.
		Player.score = IronSlaysMain.MAX_MONEY - 50;
		Kill("Mob1");
		Assert.Equal(IronSlaysMain.MAX_MONEY, Player.score);
		Assert.Equal(IronSlaysMain.MAX_MONEY.ToString(), Shown("Score"));
		// On GameOver the score is added to money with the same cap: 10 + MAX_MONEY clamps to
		// MAX_MONEY.
		IronSlaysMain.money = 10;
		Do("send StartStage SetStageState GameOver");
		Assert.Equal(IronSlaysMain.MAX_MONEY, IronSlaysMain.money);
	}

	[Fact]
	public void MobLimitAndEffectRange() {
		Stage();
		Do("send StartStage AddMob Mob1", "send StartStage AddMob Mob2");
		Assert.True(StartStage.CanSpawnMob());
		// Spawning is refused once a third mob is registered, while two still leave room.
		Do("send StartStage AddMob Mob3");
		Assert.False(StartStage.CanSpawnMob());
		// Mobs stand at x 3, 7 and 11: range 7 from the origin hits Mob1 only.
		StartStage.EffectMob(Body, new Vector3(0, 0, 0), 7, 10);
		// A killed mob goes on its next frame, so one frame passes before checking. Mob2 at
		// exactly 7 is not hit, so the combo is 1.
		Frames(1);
		Assert.Null(GameObject.Find("Mob1"));
		Assert.NotNull(GameObject.Find("Mob2"));
		Assert.Equal("1", Shown("ComboHitCount"));
		Assert.True(StartStage.CanSpawnMob());
		// Mob1's death frees one slot, so spawning is allowed again with a count of 1.
		Assert.Equal(1, StartStage.getCanSpawnMobCount());
	}

	[Fact]
	public void S4_ChangeGunSkipsLockedAndWraps() {
		Stage();
		Assert.Equal("change_gun_0", Shown("ButtonChangeGun"));
		// Weapon 1 is locked, so index 0 jumps to 2, and both gun and sword swap to the 03 parts.
		Do("touch ButtonChangeGun");
		Assert.Equal("change_gun_2", Shown("ButtonChangeGun"));
		Assert.True(Exists("Gun03(Clone)") && Exists("Sword03(Clone)"));
		Assert.False(Exists("Gun01(Clone)") || Exists("Sword01(Clone)"));
		// From the last index the change wraps to 0 and the 03 parts are removed.
		Do("touch ButtonChangeGun");
		Assert.Equal("change_gun_0", Shown("ButtonChangeGun"));
		Assert.True(Exists("Gun01(Clone)") && !Exists("Gun03(Clone)"));
	}

	[Fact]
	public void S5_StageClearSavesAndShowsResult() {
		Stage();
		Kill("Mob1");
		// GameFinished saves at once: money 100, saved stage 2, and the stage score under the
		// PlayerPrefs key "stageScoreFactoryFalse". The result panel waits 2 seconds.
		Do("send StartStage SetStageState GameFinished");
		Assert.Equal("stage_win", Shown("GameOverLabel"));
		Assert.Null(Shown("StageClear"));
		Assert.Equal(100, IronSlaysMain.money);
		Assert.Equal(2, Main.getMapSavedStage(RobotSelection.AchMapType.Factory));
		Assert.Equal(100, PlayerPrefs.GetInt("stageScoreFactoryFalse", 0));
		Do("wait 2");
		Assert.Null(Shown("GameOverLabel"));
		Assert.NotNull(Shown("StageClear"));
		Assert.Equal("1", Shown("StageNum"));
		// The result adds the earnings to the money held before the stage: 0 + 100 = 100.
		Assert.Equal("0", Shown("original Money"));
		Assert.Equal("100", Shown("earn Money"));
		Assert.Equal("100", Shown("final Money"));
		Assert.True(Shown("NextButton") != null && Shown("QuitButton") != null && Shown("EnergyButton") != null);
		Assert.Null(Shown("RestartButton"));
		Assert.Null(Shown("StageFail"));
		// Next reloads the stage scene at stage 2, back in Loading with its intro.
		Do("touch NextButton");
		Assert.Equal(StartStage.StageState.Loading, State);
		Assert.Equal("2", Shown("StageNumber"));
	}

	[Fact]
	public void GameOverSavesAndQuitGoesToChooseRobot() {
		Stage();
		Kill("Mob1");
		Do("send StartStage SetStageState GameOver");
		Assert.Equal("stage_lose", Shown("GameOverLabel"));
		Assert.True(Shown("StageFail") != null && Shown("tips") != null && Shown("RestartButton") != null);
		Assert.Null(Shown("NextButton"));
		Assert.Equal(100, IronSlaysMain.money);
		// A loss still saves the money, but the saved stage stays 1.
		Assert.Equal(1, Main.getMapSavedStage(RobotSelection.AchMapType.Factory));
		Do("touch QuitButton");
		Assert.Equal(StartFactory.FactoryState.ChooseRobot, Factory.GetFactoryState());
		// Quit returns to the factory's ChooseRobot state and adds no more money.
		Assert.Equal(100, IronSlaysMain.money);
	}

	[Fact]
	public void ClearOfALockedStageOpensTheUnlockDialog() {
		IronSlaysMain saved = Saved();
		saved.UpdateGameFinished(RobotSelection.AchMapType.Factory, true);
		saved.UpdateGameFinished(RobotSelection.AchMapType.Jungle, true);
		// With both Factory and Jungle finished and this pay method set, the stage loads at 2, and
		// that stage needs unlocking.
		Scenes.payMethod = ItemMallManager.AndroidPayMethod.UNICOM_VAC;
		Stage();
		Assert.Equal(2, StageScript.stage);
		Assert.True(StageScript.needUnlockStage());
		// The 2.1 second wait is just past the 2 second result delay. The unlock popup appears in
		// place of StageClear, and the saved stage stays 2, where the next test's clear moves it
		// to 3.
		Do("send StartStage SetStageState GameFinished", "wait 2.1");
		Assert.Equal(2, Main.getMapSavedStage(RobotSelection.AchMapType.Factory));
		Assert.NotNull(Shown("PopSmallBg"));
		Assert.Null(Shown("StageClear"));
	}

	[Fact]
	public void NextOnALockedStageOpensTheUnlockDialog() {
		IronSlaysMain saved = Saved();
		saved.UpdateGameFinished(RobotSelection.AchMapType.Factory, true);
		Scenes.payMethod = ItemMallManager.AndroidPayMethod.UNICOM_VAC;
		Stage();
		StartStage stage = StageScript;
		Do("send StartStage SetStageState GameFinished", "wait 2.1");
		Assert.Equal(3, Main.getMapSavedStage(RobotSelection.AchMapType.Factory));
		Assert.NotNull(Shown("NextButton"));
		// Marking Jungle finished only after the clear makes stage 3 locked, so Next must open the
		// dialog.
		Main.UpdateGameFinished(RobotSelection.AchMapType.Jungle, true);
		Do("touch NextButton");
		Assert.NotNull(Shown("PopSmallBg"));
		Assert.Null(Shown("NextButton"));
		// Next did not reload anything: the same stage script is still current.
		Assert.Same(stage, StageScript);
	}

	[Fact]
	public void S6_PaidEnergyPurchase() {
		Stage();
		// The paying flag makes the purchase succeed. Three frames after Yes, energy goes from 5
		// to 20 and the popup closes.
		GoogleIAB.SetPaying(true);
		Do("send ItemmallBuyPaneInGame buyEnergy");
		Assert.Equal("label_buy_energy_ingame", Shown("Label"));
		Do("touch YesButton");
		Frames(3);
		Assert.Equal(20, IronSlaysMain.enegy);
		Assert.Equal("20", Shown("EnergyCount"));
		Assert.Null(Shown("PopSmallBg"));
	}

	[Fact]
	public void UnpaidEnergyPurchaseAndNoOnRevive() {
		Stage();
		// Without the paying flag, Yes closes the popup, energy stays 5 and IsBuying is false
		// again.
		Do("send ItemmallBuyPaneInGame buyEnergy", "touch YesButton");
		Assert.Null(Shown("PopSmallBg"));
		Frames(3);
		Assert.Equal(5, IronSlaysMain.enegy);
		Assert.Equal("5", Shown("EnergyCount"));
		Assert.False(ItemmallBuyPaneInGame.Instance.IsBuying);
		// reviveBuyEnergy opens the popup while WaitBuyEnergy is set, and No clears the flag.
		RevivePane.Instance.WaitBuyEnergy = true;
		Do("send ItemmallBuyPaneInGame reviveBuyEnergy");
		Assert.NotNull(Shown("PopSmallBg"));
		Do("touch NoButton");
		Assert.False(RevivePane.Instance.WaitBuyEnergy);
		Assert.Null(Shown("PopSmallBg"));
	}

	[Fact]
	public void S7_HudWidgets() {
		Host.SetScreen(480, 320);
		Host.LoadLevel(1);
		Frames(1);
		Get<DisplayBoard>("AchievementBoard").SetAchItem(Scenes.Tex("ach_icon"), Scenes.Tex("ach_desc"));
		Assert.Equal("ach_icon", Shown("AchIcon"));
		// The intro background stretches to the 480 pixel screen width.
		Assert.Equal(480, Find("BattleStartBg").guiTexture.pixelInset.width);
		Do("wait 3.5");
		Assert.False(Exists("AchievementBoard"));
		Animation anim = Get<Animation>("BoardAnimation");
		Assert.True(anim.wrapMode == WrapMode.Loop && anim.isPlaying);
		GUIText score = Find("ScoreText").guiText;
		Assert.Equal("font_phone", score.font.name);
		// The offset scales 100 by screen height over 768 and adds 50: 100 * 320 / 768 + 50 ≈
		// 91.667. It is compared to 3 decimal places.
		Assert.Equal(100 * 320 / 768f + 50, score.pixelOffset.x, 3);
		Assert.Equal("\"30.00 FPS\"", Shown("FPSLabel"));
		// With 5 lives the three cells read green, yellow and red in order.
		Player.lives = 5;
		Do("send HpCell0 UpdateHpCellColor", "send HpCell1 UpdateHpCellColor", "send HpCell2 UpdateHpCellColor");
		Assert.Equal(new[] { "hp_green", "hp_yellow", "hp_red" }, new[] { Shown("HpCell0"), Shown("HpCell1"), Shown("HpCell2") });
		// Holding the fire stick swaps both the pane and the stick to their pressed textures, and
		// release restores them.
		Do("hold FireStick");
		Assert.Equal("fire_pane_pressed", Shown("FirePane"));
		Assert.Equal("FireStick_pressed", Shown("FireStick"));
		Do("release");
		Assert.Equal("fire_pane", Shown("FirePane"));
		// The label shows count over maximum, here 2/3.
		Do("send MobCountLabel UpdateMaxMobCount 3", "send MobCountLabel UpdateMobCount 2");
		Assert.Equal("\"2/3\"", Shown("MobCountLabel"));
		// Nothing is drawn before the message window is enabled.
		Assert.Empty(Host.drawn);
		MessageWindow window = Get<MessageWindow>("MessageWindow");
		window.enabled = true;
		window.WriteLine("hello");
		Frames(1);
		Assert.Equal(new[] { "Message Window (400 high)", "[Clear]", "[On/Off]", "hello\r\n" }, Host.drawn);
		// Clear empties the text and On/Off collapses the window from 400 to 45 high.
		Do("press Clear", "press On/Off");
		Assert.Equal(new[] { "Message Window (45 high)", "[Clear]", "[On/Off]", "" }, Host.drawn);
	}

	[Fact]
	public void S8_MonsterIconPointsToMobsOutOfView() {
		Stage();
		GameObject mob = Find("Mob3");
		// Mob3 stands out of view to the right, so the icon is yellow at 0.95.
		Get<ShowIcon>("MonsterIcon").SetTarget(mob, Scenes.Tex("arrow"));
		Frames(1);
		GUITexture icon = Find("MonsterIcon").guiTexture;
		Assert.Equal("arrow", Shown("MonsterIcon"));
		Assert.Equal(new Color(1, 1, 0), icon.color);
		Assert.Equal(0.95f, icon.transform.position.x);
		// At x -7 it turns red at -0.005. At -30 it hides, at 11 it shows again, and at 2 it
		// hides.
		mob.transform.position = new Vector3(-7, 0, 0);
		Frames(1);
		Assert.Equal(new Color(1, 0, 0), icon.color);
		Assert.Equal(-0.005f, icon.transform.position.x);
		mob.transform.position = new Vector3(-30, 0, 0);
		Frames(1);
		Assert.Null(Shown("MonsterIcon"));
		mob.transform.position = new Vector3(11, 0, 0);
		Frames(1);
		Assert.NotNull(Shown("MonsterIcon"));
		mob.transform.position = new Vector3(2, 0, 0);
		Frames(1);
		Assert.Null(Shown("MonsterIcon"));
		Kill("Mob3");
		// Killing the target removes the icon object itself.
		Assert.False(Exists("MonsterIcon"));
	}

	[Fact]
	public void S9_TerrainEffectsAndWeapons() {
		Stage();
		// curTerrain is static and outlives earlier tests, so it is reset before the trigger is
		// sent.
		HitGround.curTerrain = HitGround.TerrainType.Undefined;
		GameObject foot = Body.transform.Find("Bip001/Bip001 Pelvis/Bip001 L Foot").gameObject;
		// The foot entering the ground collider sets the terrain to Ground and spawns dust at the
		// foot's position.
		Host.Send(foot, "OnTriggerEnter", Find("TerrainGround").GetComponent<Collider>());
		Assert.Equal(HitGround.TerrainType.Ground, HitGround.curTerrain);
		Assert.Equal(foot.transform.position, Find("FootDust(Clone)").transform.position);
		GameObject grenade = Find("Grenade");
		// Deactivating the grenade also deactivates its body and trail and puts it back at the
		// origin. Reactivating restores both children.
		grenade.active = false;
		Assert.False(Find("GrenadeBody").active || Find("GrenadeTrail").active);
		Assert.Equal(new Vector3(0, 0, 0), grenade.transform.position);
		grenade.active = true;
		Assert.True(Find("GrenadeBody").active && Find("GrenadeTrail").active);
		Gun gun = Get<Gun>("Gun01(Clone)");
		Assert.Equal(new object[] { 5, 0.2f, 1 }, new object[] { gun.gunProperty.power, gun.gunProperty.freq, gun.gunProperty.bulletNum });
		gun.gunProperty.bulletNum = 2;
		gun.gunProperty.angle = 200;
		// With 2 bullets, an angle of 200 comes out as 180 on the instantiated copy.
		Assert.Equal(180f, ((Gun)UnityEngine.Object.Instantiate(gun)).gunProperty.angle);
		// DisablePlayerScript stops the body's animation and removes its Player and
		// CharacterController.
		Do("send PlayerDisplay DisablePlayerScript RobotBody(Clone)");
		Assert.False(Body.GetComponent<Animation>().enabled);
		Assert.Null(Body.GetComponent<Player>());
		Assert.Null(Body.GetComponent<CharacterController>());
	}
}
