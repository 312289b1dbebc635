/*
 * Fire button that passes its pressed state to the FirePane on the pane object. The state comes
 * each frame from touches over its GUITexture, or from the mouse hovering over it. Only the first
 * touch that hits the button is handled in a frame.
 */
using UnityEngine;

public class FireStick : CustomButtonTextures {

	public GameObject pane;	// FirePane script
	
	private GUITexture gui;
	private bool touchBegan;
	
	// Use this for initialization
	void Start () {
	
		gui = this.GetComponent<GUITexture>();
		touchBegan = false;
	
	}
	
	// Update is called once per frame
	void Update () {
		
		int count = Input.touchCount;
		for(int i = 0; i < count; i++) {
			Touch t = Input.GetTouch(i);
			// The break after the switch stops at the first touch that hits; touches that miss the
			// button leave the pressed state as it was.
			if(gui.HitTest(t.position, Camera.main)) {
				switch(t.phase) {
					case TouchPhase.Began:
						touchBegan = true;
						Touched(true);
						Pressed(true);
					break;
					case TouchPhase.Moved:
					case TouchPhase.Stationary:
						Touched(true);
						Pressed(true);
					break;
					case TouchPhase.Ended:
						touchBegan = false;
						Touched(false);
						Pressed(false);
					break;
					default:
						touchBegan = false;
						Touched(false);
						Pressed(false);
					break;
				
				}
				break;
			}
		} // for
		
	} // update()
	
	public override void OnMouseOver() {
		base.OnMouseOver();
		Pressed(true);
	}
	
	public override void OnMouseExit() {
		base.OnMouseExit();
		Pressed(false);
	}
	
	private void Pressed(bool pressed) {
		// Looked up on every call; if pane has no FirePane component, nothing happens.
		FirePane firePane = pane.GetComponent("FirePane") as FirePane;
		if(firePane) {
			firePane.Pressed(pressed);
		}
	}
	
	
}
