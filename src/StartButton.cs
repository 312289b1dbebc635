using UnityEngine;

public class StartButton : CustomButtonTextures {
	
	private GUITexture gui;
	
	private StartFactory factoryScript;
	
	private bool touchBegan;
	
	
	void Start () {
		GameObject factory = GameObject.Find("StartFactory");
		factoryScript = factory.GetComponent("StartFactory") as StartFactory;
		
		gui = GetComponent<GUITexture>();
		touchBegan = false;
	}
	
	void Update () 
	{
		if (Input.touchCount == 0) touchBegan = false;
		// Touches are read only while the menu is open; any other state resets the pressed look
		// and pending touch.
		if(factoryScript.GetFactoryState() == StartFactory.FactoryState.Open)
		{
			ButtonEnabled(true);
			
			int i = 0;
	        while (i < Input.touchCount) {
	            Touch touch = Input.GetTouch(i);  
	            
	            // Only the first touch over the button is handled; the break below skips later
	            // touches in this frame.
	            if (gui.HitTest(touch.position, Camera.main))
				{
					//Touching object
					switch(touch.phase) 
					{
						//Object just touched
						case TouchPhase.Began:
							touchBegan = true;
							Touched(true);
							break; //End of touch phase Began
						//Object being moved (moving or stationary)
						case TouchPhase.Moved:
						case TouchPhase.Stationary:
							// Drags that started off the button never light it up.
							if(touchBegan)
							{
								Touched(true);
							}
							break; //End of touch phase Moved/Stationary
						//End of touch
						case TouchPhase.Ended:
							// Action fires only for a touch that began on the button and ended on
							// it.
							if(touchBegan)
							{
								PerformAction();
							}
							//End ~= Cancel so set common state and end function
							touchBegan = false;
							Touched(false);
							break; //End of touch phase Ended
						//Fallback set common states to false and end function
						default:
							touchBegan = false;
							Touched(false);
							break;
					}
					break;
				}
				else
				{
				    Touched(false);
				}

	            i++;
	        }
		}
		else{
			ButtonEnabled(false);
			Touched(false);
			touchBegan = false;
		}
		
	}
	
	void OnMouseDown () {		
		PerformAction();
	}
	
	void PerformAction()
	{
		// State is checked again because mouse clicks bypass the open-state test in Update.
		if(factoryScript.GetFactoryState() == StartFactory.FactoryState.Open )
		{
			PlaySound();
			factoryScript.SetFactoryState(StartFactory.FactoryState.Start);
		}
		
	}
}
