/*
 * Shows the six equipment-choice buttons and their title while the factory is in ChooseRobot with
 * an Idle choose-robot state, and hides them otherwise. Start wires each child button to the
 * factory and to two events, so entering a state shows or hides every button at once and each
 * Enabled update lets every button check its touches. On enabling, the panel slides to x 0.005
 * over 1.4 seconds; leaving Enabled stops the tween and restores its start position.
 */
using UnityEngine;
using System.Collections;

public class EquipIconGuiCTRL : StateMachineBase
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
	
	private GameObject title;
	
	private StartFactory factoryScript;
	
	private Vector3 startPosition;
	
	void Start()
	{
		startPosition = transform.position;
		
		// The factory is found before HandleButton because each button copies the reference at
		// that moment. The buttons are registered before the state is set because entering
		// Disabled invokes enableButtons, which is null with no subscribers.
		factoryScript = GameObject.Find("StartFactory").GetComponent<StartFactory>();
		HandleButton("choose_icon_body");
		HandleButton("choose_icon_booster");
		HandleButton("choose_icon_core");
		HandleButton("choose_icon_mainweapon");
		HandleButton("choose_icon_subweapona");
		HandleButton("choose_icon_subweaponb");
		
		title = transform.Find("choose_title").gameObject;
		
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
		if ( title != null ) title.active = true;
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"x", 0.005f, 
			"time", 1.4f,
			"looptype", iTween.LoopType.none)
		);
		yield return null;
	}
	
	void Enabled_Update()
	{	
		if ( factoryScript == null ) return;
		
		if ( factoryScript.GetFactoryState() != StartFactory.FactoryState.ChooseRobot ) {
			CurrentState = State.Disabled;
		} else if ( factoryScript.GetChooseRobotState() != StartFactory.ChooseRobotState.Idle ) {
			CurrentState = State.Disabled;
		}
		
		detectTouch();
	}
	
	IEnumerator Enabled_ExitState()
	{
		iTween.Stop(this.gameObject);
		transform.position = startPosition;
		yield return null;
	}
	
	IEnumerator Disabled_EnterState()
	{
		enableButtons(false);
		if ( title != null ) title.active = false;
		yield return null;
	}
	
	void Disabled_Update()
	{
		if ( factoryScript == null ) return;
		
		if ( factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot && factoryScript.GetChooseRobotState() == StartFactory.ChooseRobotState.Idle ) {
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
