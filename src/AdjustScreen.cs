using UnityEngine;

public class AdjustScreen {
	
	/// <summary>
	/// The layout is designed for a screen 768 pixels high (tablet); a phone's lower screen gives
	/// a ratio below 1.
	/// </summary>
	public static float GetGUIRatio() {
		return Screen.height / 768f;
	}
}
