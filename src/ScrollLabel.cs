/*
 * The same five-second hint as RotateLabel, but for ChooseRobot sub-states other than Default. It
 * shows once, then stays hidden until the player leaves both ChooseRobot and ChooseMap.
 */
using UnityEngine;

public class ScrollLabel : CustomLabel {

	StartFactory factoryScript;		
	/// <summary>
	/// Shared by all ScrollLabel instances, and kept separate from the RotateLabel flag.
	/// </summary>
	static bool shown = true;
	float startTime;
	
	void Start() {
		GameObject factory = GameObject.Find("StartFactory");
		factoryScript = factory.GetComponent("StartFactory") as StartFactory;
	}
	
	void Update() {
		if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot 
			&& factoryScript.GetChooseRobotState() != StartFactory.ChooseRobotState.Default) {
			if (shown) {
				// A startTime of zero marks an unstarted timer. For example, if the label appears
				// at 3.0, it disappears on the first frame at or after 8.0.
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
			// Returning from ChooseMap does not bring the hint back, while any other screen resets
			// it.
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
