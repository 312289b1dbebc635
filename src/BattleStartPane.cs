using UnityEngine;

public class BattleStartPane : MonoBehaviour {
	
	public bool bg;

	// Use this for initialization
	void Start () {
		
		if(bg) {
			// Stretches the background to full screen width, keeping its vertical inset.
			gameObject.guiTexture.pixelInset = new Rect(0, gameObject.guiTexture.pixelInset.y, Screen.width, gameObject.guiTexture.pixelInset.height);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
