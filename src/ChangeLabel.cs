/*
 * Shows a "current/max" counter in the attached GUIText; each setter stores its value and rebuilds
 * the whole text from both stored values.
 */
using UnityEngine;

public class ChangeLabel : MonoBehaviour {
	
	private int mobCount;
	private int maxMobCount;
	
	// Use this for initialization
	void Start () {
		
		guiText.text = string.Empty;
		
		mobCount = 0;
		maxMobCount = 0;
		
	}
	
	public void UpdateMaxMobCount(int num){
		maxMobCount = num;
		// e.g. with mobCount at 3, UpdateMaxMobCount(10) shows "3/10".
		guiText.text = mobCount.ToString() + "/" + maxMobCount.ToString();
	}
	
	public void UpdateMobCount(int num){
		mobCount = num;
		guiText.text = mobCount.ToString() + "/" + maxMobCount.ToString();
	}
}
