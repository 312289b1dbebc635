/*
 * Shows or hides a label by enabling or disabling its GUITexture.
 */
using UnityEngine;

public class CustomLabel : MonoBehaviour {
	
	public void LabelEnabled(bool enabled) {
		guiTexture.enabled = enabled;
	}
}
