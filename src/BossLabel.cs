/*
 * Shows the boss label by enabling its GUITexture through CustomLabel.
 */
using UnityEngine;

public class BossLabel : CustomLabel {
	
	public void show() {
		LabelEnabled(true);
	}
}
