/*
 * A touch button that sets the factory's choose-robot state to the value chosen in the inspector.
 * It stays inert until the factory reports enough slots: SubWeaponA needs at least 1, SubWeaponB 2
 * and Core 3. The owning controller gives it the factory and calls DetectTouch each update.
 */
using UnityEngine;

public class ChooseEquipButton : MyGUIButton 
{    
	public StartFactory.ChooseRobotState chooseRobotState;
	
	public override void DetectTouch()
	{
		if (Input.touchCount == 0) touchBegan = false;
		if ( FactoryScript == null ) return;
		if ( chooseRobotState == StartFactory.ChooseRobotState.SubWeaponA && FactoryScript.GetSlotCount() < 1 ) {
			return;	
		}
		if ( chooseRobotState == StartFactory.ChooseRobotState.SubWeaponB && FactoryScript.GetSlotCount() < 2 ) {
			return;
		}
		if ( chooseRobotState == StartFactory.ChooseRobotState.Core && FactoryScript.GetSlotCount() < 3 ) {
			return;
		}
		
		Touched(true);
		int tc = Input.touchCount;
		if( tc == 0 ) return;
		
		for( int i = 0; i < tc; i++ ) {
			Touch touch = Input.GetTouch(i);
			if(guiTexture.HitTest(touch.position, Camera.main))
			{
				switch (touch.phase)
				{
				case TouchPhase.Began:
					touchBegan = true;
					Touched(true);
					break;
				
				case TouchPhase.Stationary:
				case TouchPhase.Moved:
					Touched(true);
					break;
					
				case TouchPhase.Ended:
					// A release fires the action only if this button saw the Began phase, so a
					// finger that slides onto the button and lifts does nothing.
					if ( touchBegan ) PerformAction();
					touchBegan = false;
					Touched(false);
					break;
				
				default:
					touchBegan = false;
					Touched(false);
					break;
				}
				// Only the first touch that hits the button is handled per call.
				break;
			}
		}
	}
	
	public override void PerformAction()
	{
		PlaySound();
		FactoryScript.SetChooseRobotState(chooseRobotState);
	}
	
    void OnMouseDown()
	{
		PerformAction();
	}
}
