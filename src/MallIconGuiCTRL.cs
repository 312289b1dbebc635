/*
 * Shows the three mall buttons while the factory is in ChooseRobot with a choose-robot state other
 * than Idle, the reverse of EquipIconGuiCTRL's condition, and hides them otherwise. Start links
 * each child button to the factory and to two events. Entering a state then shows or hides all the
 * buttons, and each Enabled update lets every button check its touches.
 */
using UnityEngine;
using System.Collections;

public class MallIconGuiCTRL : StateMachineBase
{
	private event EnableButtons enableButtons;
	private delegate void EnableButtons(bool enabled);
	
	private event DetectTouch detectTouch;
	private delegate void DetectTouch();
	
	private enum State
	{
		Enabled,
		Disabled
	}
	
	private StartFactory factoryScript;
	
	void Start()
	{
		factoryScript = GameObject.Find("StartFactory").GetComponent<StartFactory>();
		HandleButton("choose_icon_buy_enegy_money");
		HandleButton("choose_icon_buyenegy1");
		HandleButton("choose_icon_buymoney");
		
		// Set last, because entering Disabled invokes enableButtons, which needs the buttons to be
		// registered.
		CurrentState = State.Disabled;
	}
	
	void OnDestroy()
	{
		enableButtons = null;
		detectTouch = null;
	}
	
	IEnumerator Enabled_EnterState()
	{
		enableButtons(true);
		yield return null;
	}
	
	void Enabled_Update()
	{
		if ( factoryScript == null ) return;
		
		if ( factoryScript.GetFactoryState() != StartFactory.FactoryState.ChooseRobot ) {
			CurrentState = State.Disabled;
		} else if ( factoryScript.GetChooseRobotState() == StartFactory.ChooseRobotState.Idle ) {
			CurrentState = State.Disabled;
		}
		
		// Touch detection still runs on the update that switches to Disabled.
		detectTouch();
	}
	
	IEnumerator Disabled_EnterState()
	{
		enableButtons(false);
		yield return null;
	}
	
	void Disabled_Update()
	{
		if ( factoryScript == null ) return;
		
		if ( factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot && factoryScript.GetChooseRobotState() != StartFactory.ChooseRobotState.Idle ) {
			CurrentState = State.Enabled;
		}
	}
	
	private void HandleButton(string name)
	{
		MyGUIButton button = transform.Find(name).GetComponent<MyGUIButton>();
		button.FactoryScript = factoryScript;
		enableButtons += button.ButtonEnabled;
		detectTouch += button.DetectTouch;
	}
}
