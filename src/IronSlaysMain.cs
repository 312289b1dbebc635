using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's saved record, kept in PlayerPrefs (tag "IronSlaysMain", kept across scene loads).
/// </summary>
public class IronSlaysMain : MonoBehaviour {
	
	public enum SavedType {
		BodyList,
		BoosterList,
		MainWeaponList,
		SubWeaponAList,
		SubWeaponBList,
		CoreList
	}
	
	public const int MAX_MONEY = 9999999;
	
	public static int money;
	public static int enegy;
	// The full build; the lite branches stay for the lite one.
	public static bool isLite = false;
	// Set when a game ends, so that the menu opens at ChooseRobot.
	public static bool isGameOvered = false;
	
	void Awake() {
		DontDestroyOnLoad(this);
		money = PlayerPrefs.GetInt("money", 0);
		// A new player starts with 5 energy.
		enegy = PlayerPrefs.GetInt("enegy", 5);
	}
	
	/// <summary>
	/// Part id to saved level, stored as "id:level;" pairs.
	/// </summary>
	public Dictionary<int, int> GetSavedList(SavedType type) {
		Dictionary<int, int> list = new Dictionary<int, int>();
		foreach(string item in PlayerPrefs.GetString(type.ToString(), "").Split(new char[] {';'}, System.StringSplitOptions.RemoveEmptyEntries)) {
			string[] pair = item.Split(':');
			list[int.Parse(pair[0])] = int.Parse(pair[1]);
		}
		return list;
	}
	
	/// <summary>
	/// Saves the level bought for a part and spends its cost.
	/// </summary>
	public void UpdateSavedList(SavedType type, int id, int level, int cost) {
		Dictionary<int, int> list = GetSavedList(type);
		list[id] = level;
		string saved = "";
		foreach(KeyValuePair<int, int> item in list) {
			saved += item.Key + ":" + item.Value + ";";
		}
		PlayerPrefs.SetString(type.ToString(), saved);
		money -= cost;
		SaveInt("money", money);
	}
	
	/// <summary>
	/// The stage to play on that map, from 1.
	/// </summary>
	public int getMapSavedStage(RobotSelection.AchMapType map) {
		return PlayerPrefs.GetInt("stage" + map, 1);
	}
	
	public void UpdateGameFinished(RobotSelection.AchMapType map, bool finished) {
		if(finished) {
			SaveInt("stage" + map, getMapSavedStage(map) + 1);
		}
	}
	
	public int GetEnegy() {
		return enegy;
	}
	
	public void UpdateEnegy(int delta) {
		enegy += delta;
		SaveInt("enegy", enegy);
	}
	
	public void UpdateItemmallCount() {
		CountUp("itemmallCount");
	}
	
	/// <summary>
	/// Adds a game's score (or bought money) to money, capped at MAX_MONEY.
	/// </summary>
	public void UpdateScore(int score) {
		money = System.Math.Min(money + score, MAX_MONEY);
		SaveInt("money", money);
	}
	
	public void UpdateStageScore(RobotSelection.AchMapType map, bool autoAim, int score) {
		KeepBest("stageScore" + map + autoAim, score);
	}
	
	public void UpdateGameOver() {
		CountUp("gameOverCount");
	}
	
	public void UpdateStopGame() {
		CountUp("stopGameCount");
	}
	
	public void UpdateKillRecord(RobotSelection.AchMapType map, RobotSelection.AchMethodType method, RobotSelection.AchTargetType target) {
		CountUp("kill" + map + method + target);
	}
	
	public void UpdateComboHitRecord(RobotSelection.AchMapType map, int combo) {
		KeepBest("combo" + map, combo);
	}
	
	/// <summary>
	/// 0 until a stage unlock is bought.
	/// </summary>
	public int UnlockedStage {
		get { return PlayerPrefs.GetInt("unlockedStage", 0); }
		set { SaveInt("unlockedStage", value); }
	}
	
	private void SaveInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
	
	private void CountUp(string key) {
		SaveInt(key, PlayerPrefs.GetInt(key, 0) + 1);
	}
	
	private void KeepBest(string key, int value) {
		if(value > PlayerPrefs.GetInt(key, 0)) {
			SaveInt(key, value);
		}
	}
}
