/*
 * The Booster counterpart of the robot part buttons. In ChooseRobot's Default sub-state a tap sets
 * the Booster sub-state. It slides to x 0.01 once per visit to ChooseRobot, and it is stopped and
 * reset to its Start position whenever another screen is active. curMode keeps the slide from
 * restarting each frame.
 */
using UnityEngine;

public class NewChooseBoosterButton : CustomButtonTextures {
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
		// Forgets an unfinished press when no finger remains down.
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
			ButtonEnabled(true);
			int numTap = Input.touchCount;
			// Only a one-finger touch is examined, and the loop body runs once.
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
							// The Booster sub-state is set only if the press also began on this
							// button.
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
					}
				}
			}				
		}
		else {
			ButtonEnabled(false);
		}
	}
	
	/// <summary>
	/// A click calls the action whatever the current screen is.
	/// </summary>
	void OnMouseDown() {
		PerformAction();
	}
	
	void PerformAction() {
		PlaySound();
		factoryScript.SetChooseRobotState(StartFactory.ChooseRobotState.Booster);
	}
	
	void ShowEffect() {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0.01f, "time", 1.4f, "looptype", iTween.LoopType.none));
	}
}
