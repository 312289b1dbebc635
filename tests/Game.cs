// Test helper: each test starts the engine stand-in afresh, loads the start's own scenes and drives
// them with the start's typed commands (touch, key, wait, send...) and the host's frames.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game {
	protected Game() {
		Host.Reset();
		IronSlaysMain.isGameOvered = false;
		Player.lives = 0;
		Scenes.payMethod = ItemMallManager.AndroidPayMethod.GOOGLE_MARKET;
		Scenes.Register();
	}

	// The menu, with the billing set up (its answers take a few frames) and the hints fresh.
	protected static void Menu() {
		Host.LoadLevel(0);
		Frames(4);
		Get<RotateLabel>("RotateLabel").SetShown(true);
		Get<ScrollLabel>("ScrollLabel").SetShown(true);
	}

	// The stage straight from the start, past its 3 s intro.
	protected static void Stage() {
		Host.LoadLevel(1);
		Do("wait 3.5");
	}

	protected static void Do(params string[] commands) {
		foreach (string c in commands) Program.Command(c);
	}

	protected static void Frames(int count) {
		for (int i = 0; i < count; i++) Host.Frame(1f / 30f);
	}

	protected static GameObject Find(string name) { return Program.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	// What look prints for NAME ("NAME: texture"), or null when it isn't shown.
	protected static string Shown(string name) {
		return Program.Visible().Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();
	}

	protected static StartFactory Factory { get { return Get<StartFactory>("StartFactory"); } }
	protected static StartStage StageScript { get { return Get<StartStage>("StartStage"); } }
	protected static RobotSelection Robot { get { return GameObject.FindWithTag("RobotSelection").GetComponent<RobotSelection>(); } }
	protected static IronSlaysMain Main { get { return GameObject.FindWithTag("IronSlaysMain").GetComponent<IronSlaysMain>(); } }
}
