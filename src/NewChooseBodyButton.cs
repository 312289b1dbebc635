/*
 * A button that, in the Default sub-state of the ChooseRobot screen, switches the factory to the
 * Body sub-state when tapped. When ChooseRobot is entered it slides in once with iTween. When
 * ChooseRobot is left, the tween is stopped and the button snaps back to the position recorded in
 * Start. curMode records that the slide has started, so it is not restarted every frame.
 */
using UnityEngine;

public class NewChooseBodyButton : CustomButtonTextures {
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
		// Clears a pending press once all fingers lift, so a release seen later cannot complete
		// it.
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
			// Exactly one finger is handled. With two or more fingers down, nothing is tracked.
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
							// The action needs the Began phase to have been seen over the button,
							// so a finger that slides on and lifts does nothing.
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
	/// A mouse click goes straight to the action, without the state checks that Update makes.
	/// </summary>
	void OnMouseDown() {
		PerformAction();
	}
	
	void PerformAction() {
		PlaySound();
		factoryScript.SetChooseRobotState(StartFactory.ChooseRobotState.Body);
	}
	
	void ShowEffect() {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0.01f, "time", 1.4f, "looptype", iTween.LoopType.none));
	}
}
