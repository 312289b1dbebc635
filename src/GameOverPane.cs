/*
 * Shows a win or lose banner for two seconds of real time once StartStage reports GameFinished or
 * GameOver. Update picks the lose texture for GameOver and the win texture otherwise. After two
 * seconds it hides the banner and sets displayed, which stops it from showing again for the rest
 * of this pane's life.
 */
using UnityEngine;

public class GameOverPane : CustomLabel {

	public Texture2D win;
	public Texture2D lose;
	
	private GUITexture[] guiLabel;
	private GUITexture bg;
	private GUITexture label;
	private StartStage stageScript;
	
	private bool display;
	private float displayTime;
	
	private bool displayed = false;
	
	// Use this for initialization
	void Start () {
		
		GameObject startStage = GameObject.Find("StartStage");
		stageScript = startStage.GetComponent("StartStage") as StartStage;
		
		guiLabel = this.GetComponentsInChildren<GUITexture>();
		label = transform.Find("GameOverLabel").gameObject.GetComponent<GUITexture>();
		bg = transform.Find("GameOverBg").gameObject.GetComponent<GUITexture>();
		
		if(bg != null){
			// Stretches the background to the full screen width and keeps its vertical position
			// and height.
			bg.pixelInset = new Rect(0, bg.pixelInset.y, Screen.width, bg.pixelInset.height);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// False for good once the banner has been shown and hidden, so later frames fall through
		// to the hide branch.
		bool isGameOver = !displayed && (stageScript.GetStageState() == StartStage.StageState.GameFinished
			|| stageScript.GetStageState() == StartStage.StageState.GameOver);
					
		
		if(isGameOver) {
			if(!display) {
				
				// play sound
				if(this.audio){
					this.audio.Play();
				}
				
				// Real time is used so the countdown still runs when Time.timeScale is changed.
				displayTime = Time.realtimeSinceStartup;
				
				if(stageScript.GetStageState() == StartStage.StageState.GameOver){
					label.texture = lose;
				}
				else{
					label.texture = win;
				}
				
				setDisplay(true);
			} // not shown
			else {
				// e.g. shown at 100.0 s, hidden on the first frame at or after 102.0 s.
				if(Time.realtimeSinceStartup - displayTime >= 2f){
					// hide gameover pane
					displayed = true;
					setDisplay(false);
				}
			}
		} // if gameover
		else if(display && !isGameOver) {	// in case of hide only once
			setDisplay(false);
		}
	}
	
	private void setDisplay(bool display) {
		
		foreach(GUITexture g in guiLabel) {
			g.enabled = display;
		}
		
		this.display = display;
		
	}
	
}
