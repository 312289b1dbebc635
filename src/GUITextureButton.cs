/*
 * Touch and mouse button. When activated it plays its AudioSource clip, if one is set, and raises
 * buttonEventHandler with eventSourceName; the panes that subscribe compare that name with "Yes"
 * or "No".
 */
using UnityEngine;

public class GUITextureButton : CustomButtonTextures {
	
	public string eventSourceName;
	
	public delegate void ButtonEventHandler(string eventSourceName);
	public event ButtonEventHandler buttonEventHandler;
	
	private GUITexture gui;
	private bool touchBegan;
	
	// Use this for initialization
	void Start () {
	
		touchBegan = false;
		gui = this.GetComponent<GUITexture>();
			
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount == 0) touchBegan = false;
		
		int count = Input.touchCount;
		// Touches are handled only while exactly one finger is down; with two or more, nothing is
		// processed.
		if(count == 1) {
			for(int i = 0; i < count; i++) {
				Touch t = Input.GetTouch(i);
				if(gui.HitTest(t.position, Camera.main)) {
					switch(t.phase) {
						case TouchPhase.Began:
							touchBegan = true;
							Touched(true);
						break;
						case TouchPhase.Moved:
						case TouchPhase.Stationary:
							Touched(true);
						break;
						case TouchPhase.Ended:
							// A tap fires only if the touch began over this button. A finger that
							// slides onto the button and lifts there does not fire, because
							// touchBegan stays false.
							if(touchBegan) {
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
					break;
				}
				// Reached only when the touch misses the button, because the break skips it on a
				// hit; it clears the touched look.
				Touched(false);	
			} // for
		}
		
	}
	
	/// <summary>
	/// A mouse click fires at once on press, without the began/ended pairing that touches need.
	/// </summary>
	void OnMouseDown() {
		PerformAction();
	}
	
	private void PerformAction() {
		
		if(this.audio && this.audio.clip)
			this.audio.Play();
		
		if(buttonEventHandler != null) {
			buttonEventHandler(eventSourceName);
		}
	}
	
}
