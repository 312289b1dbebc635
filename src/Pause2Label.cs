/*
 * Shows the Restart or Quit confirmation text while the StartStage component on the object named
 * StartStage is in one of those two states, and hides it in every other state. Update polls the
 * stage state every frame. It calls SetState only when the state differs from the last one
 * applied, so the texture and inset are swapped once per change rather than every frame.
 */
using UnityEngine;

/// <summary>
/// Restart/Quit确认文字Script。
/// </summary>
public class Pause2Label : CustomLabel {

	/// <summary>
	/// 文字的材质集合。
	/// </summary>
	public Texture[] textures;
	/// <summary>
	/// 文字的矩形集合。
	/// </summary>
	public Rect[] rects;
	
	/// <summary>
	/// Stage Script的引用。
	/// </summary>
	private StartStage stageScript;
	
	/// <summary>
	/// 当前显示的StageState状态.
	/// </summary>
	private StartStage.StageState state;
	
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
		if (stageScript.GetStageState() == StartStage.StageState.Restart || stageScript.GetStageState() == StartStage.StageState.Quit) {
			// Both arrays need at least two entries because SetState reads index 0 for Restart and
			// index 1 for Quit.
			if (textures.Length >= 2 && rects.Length >= 2 && state != stageScript.GetStageState()) {
				SetState();
			}
			LabelEnabled(true);
		}
		else {
			LabelEnabled(false);
		}
	}
	
	/// <summary>
	/// 设置文字材质和矩形.
	/// </summary>
	private void SetState() {
		bool setChanged = false;
		Rect rect = new Rect();
		// Recording the state here is what keeps Update from calling SetState again until the
		// stage state changes.
		state = stageScript.GetStageState();
		if (state == StartStage.StageState.Restart) {
			guiTexture.texture = textures[0];
			rect = rects[0];
			setChanged = true;
		}
		else if (state == StartStage.StageState.Quit) {
			guiTexture.texture = textures[1];
			rect = rects[1];
			setChanged = true;
		}
		
		// setChanged stays false for any other state, which leaves both the texture and the inset
		// untouched.
		if (setChanged) {
			CustomGUITexture guiText = GetComponent("CustomGUITexture") as CustomGUITexture;
			guiText.SetDefaultInset(rect);
			guiText.Resize();
		}
	}
}
