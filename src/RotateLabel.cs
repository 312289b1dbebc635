/*
 * A hint label that shows for five seconds in ChooseRobot's Default sub-state, then stays hidden
 * until the player leaves both ChooseRobot and ChooseMap.
 */
using UnityEngine;

public class RotateLabel : CustomLabel {
	
	StartFactory factoryScript;
	/// <summary>
	/// The flag is static, so every RotateLabel shares it and SetShown affects all of them.
	/// </summary>
	static bool shown = true;
	float startTime;
	
	void Start() {
		GameObject factory = GameObject.Find("StartFactory");
		factoryScript = factory.GetComponent("StartFactory") as StartFactory;
	}
	
	void Update() {
		if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot 
			&& factoryScript.GetChooseRobotState() == StartFactory.ChooseRobotState.Default) {
			if (shown) {
				// A startTime of zero means the timer has not started. For example, if the label
				// first shows at 12.0, it hides once Time.time reaches 17.0.
				if (startTime > 0 && startTime + 5 <= Time.time) {
					LabelEnabled(false);
					startTime = 0;
					shown = false;
				}
				else {
					LabelEnabled(true);
					if (startTime <= 0) {
						startTime = Time.time;
					}
				}
			}
			else {
				LabelEnabled(false);
				startTime = 0;
			}
		}
		else {
			// Moving to ChooseMap and back keeps the hint hidden, while any other screen re-arms
			// it for the next visit.
			if (factoryScript.GetFactoryState() != StartFactory.FactoryState.ChooseRobot 
				&& factoryScript.GetFactoryState() != StartFactory.FactoryState.ChooseMap) {
				shown = true;
			}
			LabelEnabled(false);
		}
	}
	
	public void SetShown(bool value) {
		shown = value;
	}
}
