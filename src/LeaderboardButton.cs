/*
 * Shows a leaderboard button only in full iPhone builds. While the factory screen is in
 * Achievement or Open state, a single-finger tap on it opens the Game Center leaderboard or, if
 * the player is not signed in, a sign-in prompt. Update follows the touch phases so the action
 * fires only when a touch that began on the button also ends on it. OnMouseDown calls the action
 * directly.
 */
using UnityEngine;

public class LeaderboardButton : CustomButtonTextures {
	private GUITexture gui;
	
	StartFactory factoryScript;
	private bool touchBegan;	
	
	void Start() {
        if (Application.platform == RuntimePlatform.IPhonePlayer && !IronSlaysMain.isLite)
        {
			GameObject factory = GameObject.Find("StartFactory");
			factoryScript = factory.GetComponent("StartFactory") as StartFactory;
            gui = GetComponent<GUITexture>();
			touchBegan = false;
        }
        else {
            // Any other platform or a lite build removes the whole object. factoryScript then
            // stays null, and Update checks for that before doing anything.
            Destroy(gameObject);
        }
	}
	
	void Update () {
		// Clearing the flag when no fingers are down keeps a stale Began from completing a later
		// tap.
		if (Input.touchCount == 0) touchBegan = false;
		if (factoryScript == null) {
			return;
		}
		if (factoryScript.GetFactoryState() == StartFactory.FactoryState.Achievement 
            || factoryScript.GetFactoryState() == StartFactory.FactoryState.Open) {
			ButtonEnabled(true);
			int numTap = Input.touchCount;
			// Only a single finger is handled. With two or more fingers down, no phase is tracked
			// and the highlight is left as it was.
			if (numTap == 1) {
				for (int i = 0; i < numTap; i++) {
					Touch touch = Input.GetTouch(i);
					if (gui.HitTest(touch.position, Camera.main)) {
						switch (touch.phase) {
						case TouchPhase.Began:
							touchBegan = true;
							Touched(true);
							break;
						case TouchPhase.Stationary:
						case TouchPhase.Moved:
							Touched(true);
							break;
						case TouchPhase.Ended:
							// A touch that slides onto the button and lifts there does nothing,
							// because its Began was never seen over the button.
							if (touchBegan) {
								PerformAction();
							}
							touchBegan = false;
							Touched(false);
							break;
						default:
							touchBegan = false;
							Touched(false);
							break;
						}
						break;
					} else {
						Touched(false);
					}
				}
			} 	
		} else {
			ButtonEnabled(false);
			Touched(false);
		}
	}
	
	void OnMouseDown() {
		PerformAction();
	}
	
	/// <summary>
	/// When the player is not signed in, this only starts authentication, so a second tap is needed
	/// afterwards to see the leaderboard.
	/// </summary>
	private void PerformAction() {
		PlaySound();	
		if (!IronSlaysMain.isLite)
		{
            if (GameCenterBinding.isPlayerAuthenticated())
            {
                GameCenterBinding.showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope.AllTime, "com.albelix.armorslays.totalscore");
            }
            else
            {
                GameCenterBinding.authenticateLocalPlayer();
            }
		}
	}
}
