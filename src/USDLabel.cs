/*
 * Switches its GUITexture between two price images by exact price string. Any other string, or a
 * missing texture, leaves the current image.
 */
using UnityEngine;

public class USDLabel : MonoBehaviour {
	
	public Texture[] textureArray;
	
	private GUITexture gui;
	
	// Use this for initialization
	void Start () {
		
		gui = this.GetComponent<GUITexture>();
		
	}
	
	public void setLabel(string money) {
		
		// Matching is exact, so "0.990" or "$0.99" changes nothing.
		if(money == "0.99" && textureArray.Length > 0) {
			
			gui.texture = textureArray[0];
			
		}
		else if(money == "1.99" && textureArray.Length > 1) {
			
			gui.texture = textureArray[1];
			
		}
		
	}
	
	public void setEnable(bool enable) {
		
		gui.enabled = enable;
		
	}
	
}
