/*
 * Restart button for the pause screen. It is enabled and able to fire only in the Pause state, and
 * firing plays its sound and sets the stage to Restart. Touch handling accepts exactly one finger
 * and needs both Began and Ended on the button, with touchBegan carrying the Began across frames.
 */
using UnityEngine;

/// <summary>
/// Restart按钮
/// </summary>
public class RestartButton : CustomButtonTextures {

	/// <summary>
	/// StartStage 脚本的引用。
	/// </summary>
	private StartStage stageScript;
	
	/// <summary>
	/// GUITexture的引用。
	/// </summary>
	private GUITexture gui;
	
	/// <summary>
	/// 触屏标志位。
	/// </summary>
	private bool touchBegan;
	
	/// <summary>
	/// 初始化。
	/// </summary>
	void Start() {
		GameObject startFactoryObj = GameObject.Find("StartStage");
		stageScript = startFactoryObj.GetComponent("StartStage") as StartStage;
		gui = GetComponent<GUITexture>();
		touchBegan = false;
	}
	
	/// <summary>
	/// 每帧更新.
	/// </summary>
	void Update() {
		// A touch that ends off the button leaves touchBegan set, so it is cleared once no finger
		// is down and cannot carry into the next touch.
		if (Input.touchCount == 0) touchBegan = false;
		if (stageScript.GetStageState() == StartStage.StageState.Pause) {
			ButtonEnabled(true);
			int fingerCount = Input.touchCount;
			if (fingerCount == 1) {
				for (int i = 0; i < fingerCount; i++) {
					Touch touch = Input.GetTouch(i);
					if (gui.HitTest(touch.position, Camera.main)) {
						switch (touch.phase) {
							case TouchPhase.Began:
								touchBegan = true;
								Touched(true);
							    break;
							case TouchPhase.Moved:
							case TouchPhase.Stationary:
								Touched(true);
							    break;
							case TouchPhase.Ended:
								if (touchBegan) {
									PerformAction();
								}
								touchBegan = false;
								Touched(false);
							    break;
							default:
								touchBegan = false;
								Touched(false);
							    break;
						}
						// Stops after the first touch that hits the button; with one finger there
						// is only that touch.
						break;
					}
					else {
						Touched(false);
					}
				  }			
			}
		}
		else {
			// Leaving Pause disables the button and drops any pressed look in the same frame.
			ButtonEnabled(false);
			Touched(false);
		}
	}
	/// <summary>
	/// 鼠标按下.
	/// </summary>
	void OnMouseDown() {
		PerformAction();
    }
	/// <summary>
	/// 执行动作..
	/// </summary>
	private void PerformAction() {
		// The guard is repeated here because OnMouseDown reaches this without passing through the
		// state check in Update.
		if (stageScript.GetStageState() == StartStage.StageState.Pause) {
			audio.Play();
			stageScript.SetStageState(StartStage.StageState.Restart);
		}
	}
}
