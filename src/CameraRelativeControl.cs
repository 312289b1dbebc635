using UnityEngine;

/// <summary>
/// The robot's control: keeps the stage state and the aiming flags it is given.
/// </summary>
public class CameraRelativeControl : MonoBehaviour {
	
	private string stageState;
	private bool hasTarget;
	private bool autoAim;
	
	public void SetStageState(string state) {
		stageState = state;
	}
	
	public void SetHasTarget(bool value) {
		hasTarget = value;
	}
	
	public void SetAutoAim(bool value) {
		autoAim = value;
	}
}
