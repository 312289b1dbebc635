/*
 * Pause button that puts the stage into Pause when tapped or clicked, and maps the Escape key onto
 * the quit confirmation. Touch input is polled in Update. A tap counts only when a touch that
 * began on the button also ends on it, which is tracked across frames by touchBegan. The other
 * phases only switch the pressed look through Touched. Escape is read only on frames with no
 * touches.
 */
using UnityEngine;

/// <summary>
/// 暂停按钮
/// </summary>
public class PauseButton : CustomButtonTextures {
	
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
		// Clearing the flag whenever no finger is down stops an old Began from turning a later,
		// unrelated Ended into a tap.
		if (Input.touchCount == 0) touchBegan = false;
		int fingerCount = Input.touchCount;
		if (fingerCount > 0) {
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
					// Only the first touch that hits the button is handled. Each touch before it
					// in the list that misses calls Touched(false).
					break;
				}
				else {
					Touched(false);
				}
		    }			
		}
		else if(Input.GetKeyDown(KeyCode.Escape)){
			if (stageScript.GetStageState() == StartStage.StageState.Start) {
				stageScript.SetStageState(StartStage.StageState.Pause);
				stageScript.SetStageState(StartStage.StageState.Quit);
			}
			else if (stageScript.GetStageState() == StartStage.StageState.Pause) {
				stageScript.SetStageState(StartStage.StageState.Quit);
			}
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
		//始终如一暂停，忽略行为
			audio.Play();
			stageScript.SetStageState(StartStage.StageState.Pause);
	}
}
