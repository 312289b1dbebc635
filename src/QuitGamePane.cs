/*
 * Exit confirmation for the start menu. When Escape is pressed while the factory state is Open,
 * the exit goes to CMPlugin if the item mall uses the CM pay method; otherwise this Yes/No pane
 * opens. Showing the pane hides the achievement, start and exit buttons and the logo, and hiding
 * it brings them back. Start must gather every reference before its closing setDisplay(false),
 * because setDisplay touches all of them.
 */
using UnityEngine;

public class QuitGamePane : CustomLabel
{
	/// <summary>
	/// Factory Script的引用。
	/// </summary>
	private StartFactory factoryScript;
	
	private GUITexture[] guiLabel;
	
	private GUITextureButton quitYesButton;
	
	private GUITextureButton quitNoButton;
	
	private GameObject achievementButton;
	
	private GameObject startButton;
	
	private GameObject exitButton;
	
	private GameObject logo;
	
	private bool display;
	
	void Start()
	{
		GameObject startFactory = GameObject.Find("StartFactory");
		factoryScript = startFactory.GetComponent("StartFactory") as StartFactory;
		// Collects every GUITexture on this object and its children, including any on the Yes and
		// No button children, so the loop in setDisplay switches them all together.
		guiLabel = GetComponentsInChildren<GUITexture>();
		quitYesButton = transform.Find("QuitYesButton").gameObject.GetComponent<GUITextureButton>();
		quitNoButton = transform.Find("QuitNoButton").gameObject.GetComponent<GUITextureButton>();
		// Both buttons share one handler, which tells them apart by the name string passed to it.
		quitYesButton.buttonEventHandler += this.OnButtonClick;
		quitNoButton.buttonEventHandler += this.OnButtonClick;
		achievementButton = GameObject.Find("AchievementButton");
		startButton = GameObject.Find("StartButton");
		exitButton = GameObject.Find("ExitButton");
		logo = GameObject.Find("Logo");
		
		setDisplay(false);
	}
	
	void Update()
	{
		if(factoryScript.GetFactoryState() == StartFactory.FactoryState.Open && Input.GetKeyDown(KeyCode.Escape)){
			ItemMallManager itemManager = ItemMallManager.Instance;
			// With no ItemMallManager instance the check falls through to this pane.
			if(itemManager != null && itemManager.androidPayMethod == ItemMallManager.AndroidPayMethod.CM)
			{
				CMPlugin.exitGame();
			}
			else
			if(!this.display){
				this.setDisplay(true);
			}
		}
	}
	
	private void OnButtonClick(string buttonName)
	{
		if (buttonName == "Yes") {
			Application.Quit();
		} else if (buttonName == "No") {
			this.setDisplay(false);
		}
	}
	
	private void setDisplay(bool display)
	{
		foreach (var ele in guiLabel){
			ele.enabled = display;
		}
		
		quitYesButton.gameObject.active = display;
		quitNoButton.gameObject.active = display;
		
		achievementButton.active = !display;
		startButton.active = !display;
		exitButton.active = !display;
		logo.active = !display;
		
		this.display = display;
	}
}
