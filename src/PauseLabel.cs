using UnityEngine;

/// <summary>
/// Pause文字Script。
/// </summary>
public class PauseLabel : CustomLabel {
	
	/// <summary>
	/// Stage Script的引用。
	/// </summary>
	private StartStage stageScript;
	
	/// <summary>
	/// 初始化..
	/// </summary>
	void Start () {
		GameObject startFactory = GameObject.Find("StartStage");
		stageScript = startFactory.GetComponent("StartStage") as StartStage;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		// Visible only during Pause; Restart and Quit use the confirmation label instead.
		if (stageScript.GetStageState() == StartStage.StageState.Pause) {
			LabelEnabled(true);
		}
		else {
			LabelEnabled(false);
		}
	}
}
