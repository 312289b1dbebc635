/*
 * The confirm button that moves the factory through its screens: Achievement to Open, ChooseRobot
 * (Default sub-state) to ChooseMap, ChooseMap to ChooseAutoAim, and ChooseAutoAim to
 * EnterGameLevel. Update enables the button only when the current screen allows moving on, and it
 * tracks the touch. PerformAction checks the same conditions again before changing state.
 * touchState ties a press to the screen it started on, so a press that spans a screen change is
 * dropped.
 */
using UnityEngine;

public class OkButton : CustomButtonTextures {
	
	StartFactory factoryScript;
	private GUITexture gui;
	private bool touchBegan;	
	/// <summary>
	/// The screen on which the current press began. It is set to Undefined once a press has been
	/// cancelled by a screen change.
	/// </summary>
	private StartFactory.FactoryState touchState;
	
	void Start() {
		GameObject factory = GameObject.Find("StartFactory");
		factoryScript = factory.GetComponent("StartFactory") as StartFactory;
		gui = GetComponent<GUITexture>();
		touchBegan = false;
	}
	
	void Update () {
		if (Input.touchCount == 0) touchBegan = false;
		// If the factory moved to another screen while a finger was still down, the press is
		// cancelled and its highlight cleared. Lifting that finger therefore cannot confirm the
		// new screen.
		if (touchState != StartFactory.FactoryState.Undefined 
		    && touchState != factoryScript.GetFactoryState()) {
			touchBegan = false;
			Touched(false);
			touchState = StartFactory.FactoryState.Undefined;
		}
		if (factoryScript.GetFactoryState() == StartFactory.FactoryState.Achievement 
			|| (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot 
				&& factoryScript.GetChooseRobotState() == StartFactory.ChooseRobotState.Default)
            || (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseMap
		        && (!IronSlaysMain.isLite && factoryScript.CanLoadGameLevel() || factoryScript.GetMapType() == StartFactory.ChooseMapType.NoChoice))
            || (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseAutoAim
		        && factoryScript.CanLoadGameLevel())) {
			ButtonEnabled(true);
            // Every touch is scanned. A touch not over the button clears the highlight and the
            // loop moves on, stopping at the first touch that hits.
            for (int numTap = Input.touchCount, i = 0; i < numTap; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (gui.HitTest(touch.position, Camera.main))
				{
					switch (touch.phase)
					{
					case TouchPhase.Began:
						touchBegan = true;
						touchState = factoryScript.GetFactoryState();
						Touched(true);
						break;
					case TouchPhase.Stationary:
					case TouchPhase.Moved:
						// Sliding onto the button highlights it only if the press started on it.
						if (touchBegan) {
							Touched(true);
						}
						break;
					case TouchPhase.Ended:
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
				else {
					Touched(false);
				}
			}		
		}
		else {
			// While the button is disabled, any press in progress is dropped, so it cannot fire
			// once the button becomes enabled again.
			ButtonEnabled(false);
			Touched(false);
			touchBegan = false;
		}
	}
	
	void OnMouseDown() {
		// A click records the current screen first, so the screen check in PerformAction passes.
		touchState = factoryScript.GetFactoryState();
		PerformAction();
	}
	
	private void PerformAction() {
		// Acts only on the screen where the press began, which stops one press from confirming two
		// screens in a row.
		if (touchState == factoryScript.GetFactoryState()) {
			PlaySound();
			if (factoryScript.GetFactoryState() == StartFactory.FactoryState.Achievement) {
				factoryScript.SetFactoryState(StartFactory.FactoryState.Open);
			}
			else if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot
				&& factoryScript.GetChooseRobotState() == StartFactory.ChooseRobotState.Default) {				
                factoryScript.SetFactoryState(StartFactory.FactoryState.ChooseMap);
			}
			else if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseMap) {
                // Lite builds move on from ChooseMap only with NoChoice, full builds also with energy,
                // matching the Update gate.
                if (IronSlaysMain.isLite)
                {
                    if (factoryScript.GetMapType() == StartFactory.ChooseMapType.NoChoice)
                    {
                        factoryScript.SetFactoryState(StartFactory.FactoryState.ChooseAutoAim);
                    }   
                }
                else if (factoryScript.CanLoadGameLevel() || factoryScript.GetMapType() == StartFactory.ChooseMapType.NoChoice)
                {
                    factoryScript.SetFactoryState(StartFactory.FactoryState.ChooseAutoAim);    
                }
			}
            else if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseAutoAim
                && factoryScript.CanLoadGameLevel()) {
                factoryScript.SetFactoryState(StartFactory.FactoryState.EnterGameLevel);    
            }                
		}
	}
}
