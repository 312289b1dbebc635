// Stand-in for the China Mobile plugin: its exit flow ends the game, saying so on the console.
using UnityEngine;

public static class CMPlugin {
	public static void exitGame() {
		Debug.Log("China Mobile: exit game");
		Application.Quit();
	}
}
