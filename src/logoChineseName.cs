/*
 * Shows its GUITexture only while StartFactory is in the Open state and hides it otherwise,
 * checking every frame.
 */
using UnityEngine;

public class logoChineseName : MonoBehaviour {
	
	private StartFactory factoryScript;
	private GUITexture gui;
	
	// Use this for initialization
	void Start () {
		
		GameObject startFactory = GameObject.Find("StartFactory");
		factoryScript = startFactory.GetComponent("StartFactory") as StartFactory;
		gui = this.GetComponent<GUITexture>();
			
	}
	
	void Update () {
		
		if(factoryScript.GetFactoryState() == StartFactory.FactoryState.Open) {
			// Writes enabled only when it needs to change, so steady frames leave the component
			// untouched.
			if(!gui.enabled)
				gui.enabled = true;
		}
		else {
			if(gui.enabled)
				gui.enabled = false;
		}
		
	}
	
}
