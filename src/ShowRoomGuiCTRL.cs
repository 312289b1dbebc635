/*
 * Slides this object to x 0 over 1.4 seconds while the factory is in ChooseRobot with a
 * choose-robot state other than Idle, and puts it back at its start position when that ends. Each
 * update polls the factory to switch between Enabled and Disabled.
 */
using UnityEngine;
using System.Collections;

public class ShowRoomGuiCTRL : StateMachineBase
{
	private enum State
	{
		Enabled,
		Disabled
	}
	
	private Vector3 startPosition;
	
	private StartFactory factoryScript;
	
	void Start()
	{
		startPosition = transform.position;
		
		factoryScript = GameObject.Find("StartFactory").GetComponent<StartFactory>();
		
		CurrentState = State.Disabled;
	}
	
	IEnumerator Enabled_EnterState()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"x", 0f, 
			"time", 1.4f,
			"looptype", iTween.LoopType.none)
		);
		yield return null;
	}
	
	void Enabled_Update()
	{		
		if ( factoryScript.GetFactoryState() != StartFactory.FactoryState.ChooseRobot ) {
			CurrentState = State.Disabled;
		} else if ( factoryScript.GetChooseRobotState() == StartFactory.ChooseRobotState.Idle ) {
			CurrentState = State.Disabled;
		}
	}
	
	IEnumerator Enabled_ExitState()
	{
		iTween.Stop(this.gameObject);
		// The position captured in Start is restored after the tween stops, so a half-finished
		// slide cannot leave the object offset.
		transform.position = startPosition;
		yield return null;
	}
	
	void Disabled_Update()
	{
		if ( factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot && factoryScript.GetChooseRobotState() != StartFactory.ChooseRobotState.Idle ) {
			CurrentState = State.Enabled;
		}
	}
}
