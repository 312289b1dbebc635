/*
 * A title label that slides in vertically when the ChooseRobot screen opens and returns to its
 * start position when the screen changes. With isTitle set it shows for the whole of ChooseRobot.
 * Otherwise it shows only once a sub-state past Default has been chosen.
 */
using UnityEngine;

public class NewChooseRobotTitle : CustomLabel {

	public bool isTitle;
	StartFactory factoryScript;
	private bool curMode = false;
	private Vector3 orgPos;
	
	void Start() {
		GameObject factory = GameObject.Find("StartFactory");
		factoryScript = factory.GetComponent("StartFactory") as StartFactory;
		orgPos = transform.position;
	}
	
	void Update () {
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
		if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot) {
			if (isTitle 
				|| factoryScript.GetChooseRobotState() > StartFactory.ChooseRobotState.Default) {
				LabelEnabled(true);
			}
			else {
				LabelEnabled(false);
			}
		}
		else {
			LabelEnabled(false);
		}
	}
	
	void ShowEffect() {
			// easeInOutBack overshoots slightly before settling at y 0.982 after 0.6 seconds.
			iTween.MoveTo(gameObject, iTween.Hash("y", 0.982f, "time", 0.6f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeInOutBack));
	}
}
