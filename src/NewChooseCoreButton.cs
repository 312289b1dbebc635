/*
 * A button that opens the Core sub-state from ChooseRobot's Default sub-state, but only once at
 * least three slots are available. It slides in once when ChooseRobot opens and snaps back to its
 * Start position when the screen changes.
 */
using UnityEngine;

public class NewChooseCoreButton : CustomButtonTextures {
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
		// Drops any pending press when no finger is touching.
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
			// Here Touched marks availability, not a press. It is set true every frame while the
			// slot count is 3 or more and false otherwise, and the switch below only updates
			// touchBegan.
			if (factoryScript.GetSlotCount() >= 3) {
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
			// The button stays enabled in this sub-state even while locked. Taps on it then do
			// nothing, because the slot checks here and in PerformAction both fail.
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
		// The slot count is checked again because OnMouseDown reaches this method without going
		// through Update.
		if (factoryScript.GetSlotCount() >= 3) {
			PlaySound();
			factoryScript.SetChooseRobotState(StartFactory.ChooseRobotState.Core);
		}
	}
	
	void ShowEffect() {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0.127f, "time", 1.4f, "looptype", iTween.LoopType.none));
	}
}
