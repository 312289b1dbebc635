/*
 * Singleton confirmation popup for the factory screen. popupEquipTips records a Mode and shows
 * every child GUITexture plus the Yes/No buttons, with only the label that matches the mode
 * visible. A button click raises the static onBtnEvent with "Yes" or "No" and hides the pane.
 * Update also hides it whenever StartFactory is not in ChooseRobot with a non-Idle choose-robot
 * state. Hiding resets the mode to NONE.
 */
using UnityEngine;

public class EquipPane : CustomLabel {
	
	public delegate void OnYesBtn (string param);
	/// <summary>
	/// Static, so subscribers attach to the class rather than to one pane instance; they receive
	/// "Yes" or "No".
	/// </summary>
	public static event OnYesBtn onBtnEvent;
	
	public enum Mode{
		NONE = 0,
		EQUIP_ROBOT = 1,
		EQUIP_OTHER = 2
	}
	
	private StartFactory factoryScript;
	
	private GUITexture[] guiLabel;
	private GUITexture equipRobotLabel;
	private GUITexture equipOtherLabel;
	private GUITextureButton quitYesButton;
	private GUITextureButton quitNoButton;
	
	private bool display;
	private Mode mode;
	
	private static EquipPane _instance;
	void Awake()
	{
	    // A second pane destroys its own GameObject and leaves the first as Instance.
	    if(_instance != null)
	    {
	        Destroy(gameObject);
	        return;
	    }
	    _instance = this;
	}
	void OnDestroy()
	{
	    // Only the registered pane clears Instance, so destroying a duplicate leaves the original
	    // reachable.
	    if(_instance == this)
	    {
	       _instance = null;
	    }
	}
	public static EquipPane Instance {
	    get{return _instance;}
	}
	
	
	// Use this for initialization
	void Start () {
		
		GameObject startFactory = GameObject.Find("StartFactory");
		factoryScript = startFactory.GetComponent("StartFactory") as StartFactory;
		
		// Gathered before the first setDisplay call, which loops over this array. Each
		// transform.Find below must find its child, or Start throws.
		guiLabel = this.GetComponentsInChildren<GUITexture>();
		
		equipRobotLabel = transform.Find("EquipRobotLabel").gameObject.GetComponent<GUITexture>();
		equipOtherLabel = transform.Find("EquipOtherLabel").gameObject.GetComponent<GUITexture>();
		quitYesButton = transform.Find("QuitYesButton").gameObject.GetComponent<GUITextureButton>();
		quitNoButton = transform.Find("QuitNoButton").gameObject.GetComponent<GUITextureButton>();
		
		quitYesButton.buttonEventHandler += OnButtonClick;
		quitNoButton.buttonEventHandler += OnButtonClick;
		
		setDisplay(false);
		
	}
	
	void Update () {
		
		// e.g. when the choose-robot state goes back to Idle, an open popup closes without raising
		// onBtnEvent.
		if(display &&	// displayed
			(!(factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot 
							&& factoryScript.GetChooseRobotState() != StartFactory.ChooseRobotState.Idle)
			)) {
			setDisplay(false);
		}
		
	}
	
	void OnButtonClick(string buttonName) {
		
		if(buttonName == "Yes") {
			
			if(onBtnEvent != null){
				onBtnEvent("Yes");
			}
			setDisplay(false);
			
		}
		else if(buttonName == "No") {
			
			if(onBtnEvent != null){
				onBtnEvent("No");
			}
			setDisplay(false);
		}
	}
	
	public void popupEquipTips(Mode mode) {
		
		this.mode = mode;
		
		setDisplay(true);
	}
	
	private void setDisplay(bool display) {
		
		// The loop turns on every child GUITexture, including both mode labels; the two lines
		// after it then turn off whichever label does not match the mode.
		foreach(GUITexture g in guiLabel) {
			g.enabled = display;
		}
		
		quitYesButton.gameObject.active = display;
		quitNoButton.gameObject.active = display;
		
		equipRobotLabel.enabled = (display && mode == Mode.EQUIP_ROBOT);
		equipOtherLabel.enabled = (display && mode == Mode.EQUIP_OTHER);
		
		this.display = display;
		
		if(!display) {
			mode = Mode.NONE;
		}
		
	}
	
	public bool IsDisplay {
		get {
			return display;
		}
	}
	
}
