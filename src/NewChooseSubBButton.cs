/*
 * A button that opens the SubWeaponB sub-state from ChooseRobot's Default sub-state once at least
 * two slots are available. It slides to x 0.032 once per visit to ChooseRobot and snaps back to
 * its Start position when another screen is active.
 */
using UnityEngine;

public class NewChooseSubBButton : CustomButtonTextures {
	private GUITexture gui;
	private bool touchBegan;	
	
	StartFactory factoryScript;
	private bool curMode = false;
	private Vector3 orgPos;
	
	void Start() {
		GameObject factory = GameObject.Find("StartFactory");
		factoryScript = factory.GetComponent("StartFactory") as StartFactory;
		gui = GetComponent<GUITexture>();
		touchBegan = false;		
		orgPos = transform.position;
	}
	
	void Update () {
		// Clears the pending press when every finger has lifted.
		if (Input.touchCount == 0) touchBegan = false;
		if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot) {
			if (!curMode) {
				ShowEffect();	
				curMode = true;
			}
		}
		else {
			iTween.Stop(gameObject);										  
			curMode = false;
			transform.position = orgPos;
		}	
		if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot
		    && factoryScript.GetChooseRobotState() == StartFactory.ChooseRobotState.Default) {
			// The touched look marks the button as unlocked. For example, with 1 slot the look is
			// off and taps fail the check, while with 2 slots the look stays on and a full tap
			// selects SubWeaponB.
			if (factoryScript.GetSlotCount() >= 2) {
				Touched(true);
				int numTap = Input.touchCount;
				if (numTap == 1) {
					for (int i = 0; i < numTap; i++) {
						Touch touch = Input.GetTouch(i);
						if (gui.HitTest(touch.position, Camera.main)) {
							switch (touch.phase) {
							case TouchPhase.Began:
								touchBegan = true;
								break;
							case TouchPhase.Stationary:
							case TouchPhase.Moved:
								break;
							case TouchPhase.Ended:
								if (touchBegan) {
									PerformAction();
								}
								touchBegan = false;
								break;
							default:
								touchBegan = false;
								break;
							}
							break;
						}
					}
				}
			}
			else {
				Touched(false);
			}
			// Enabled throughout this sub-state, whether the button is unlocked or not.
			ButtonEnabled(true);
		}
		else {
			ButtonEnabled(false);
		}
	}
	
	void OnMouseDown() {
		PerformAction();
	}
	
	void PerformAction() {
		// Repeats the two-slot requirement because OnMouseDown calls this method without going
		// through Update.
		if (factoryScript.GetSlotCount() >= 2) {
			PlaySound();
			factoryScript.SetChooseRobotState(StartFactory.ChooseRobotState.SubWeaponB);
		}
	}
	
	void ShowEffect() {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0.032f, "time", 1.4f, "looptype", iTween.LoopType.none));
	}
}
