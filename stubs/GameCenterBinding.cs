// Stand-in for the Game Center plugin: authenticating signs the local player in; a shown leaderboard
// is written to the console with its time scope.
using UnityEngine;

public enum GameCenterLeaderboardTimeScope { AllTime }

public static class GameCenterBinding {
	private static bool authenticated;

	public static bool isPlayerAuthenticated() {
		return authenticated;
	}

	public static void authenticateLocalPlayer() {
		authenticated = true;
		Debug.Log("Game Center: local player signed in");
	}

	public static void showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope timeScope, string leaderboardId) {
		Debug.Log("Game Center: leaderboard " + leaderboardId + ", " + timeScope);
	}

	internal static void Reset() {
		authenticated = false;
	}
}
