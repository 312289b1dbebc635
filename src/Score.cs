using UnityEngine;

/// <summary>
/// 分数显示
/// </summary>
public class Score : MonoBehaviour {
	
	//0-ipad, 1-iphone
	public UnityEngine.Font[] fonts;
	
	// Use this for initialization
	void Start () {
		float ratio = AdjustScreen.GetGUIRatio();
		// A ratio of 1 or more selects fonts[0], and anything smaller uses fonts[1] and shifts the
		// offset.
		if(ratio >= 1.0f){
			//ipad
			guiText.font = fonts[0];
		}else{
			//iphone
			guiText.font = fonts[1];
			Vector2 offset = guiText.pixelOffset;
			// The offset is scaled by the ratio and then moved 50 pixels right; with x 100 and
			// ratio 0.5 it becomes 100.
			guiText.pixelOffset = new Vector2(offset.x * ratio + 50.0f, offset.y * ratio);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
