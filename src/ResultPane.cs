/*
 * Result dialog shown when a stage ends. Update polls the StartStage state each frame. On GameOver
 * the fail layout appears at once. On GameFinished it waits two real-time seconds, then either
 * asks ItemmallBuyPaneInGame to unlock the next map stage or shows the clear layout. While a
 * purchase is in progress (IsBuying) the dialog stays hidden and its buttons are ignored. Buttons
 * lead back into StartStage (End, Restart) or into ItemMallManager for an energy purchase. Start
 * must resolve every child by name before setDisplay(false), which uses them.
 */
using UnityEngine;

public class ResultPane : MonoBehaviour
{
	/// <summary>
	/// Stage Script的引用。
	/// </summary>
	private StartStage stageScript;
	
	private GUITexture[] guiLabel;
	
	private GameObject stageClear;
	
	private GameObject stageFail;
	
	private GameObject tips;
	
	private GameObject originalMoneyObject;
	
	private GameObject earnMoneyObject;
	
	private GameObject finalMoneyObject;
	
	private DisplayNumbers originalMoneyScript;
	
	private DisplayNumbers earnMoneyScript;
	
	private DisplayNumbers finalMoneyScript;
	
	private GUITextureButton nextButton;
	
	private GUITextureButton restartButton;
	
	private GUITextureButton quitButton;
	
	private GUITextureButton energyButton;
	
	private DisplayNumbers stageProgresNum;
	
	/// <summary>
	/// True while the dialog is shown. Update checks it so that setDisplay runs only when the
	/// dialog switches between hidden and shown.
	/// </summary>
	private bool display;
	
	/// <summary>
	/// Together with delayTime, records when the two-second wait for GameFinished started.
	/// </summary>
	private bool delayDisplay;
	
	private float delayTime;
	

	
	void Start()
	{
		GameObject startFactory = GameObject.Find("StartStage");
		stageScript = startFactory.GetComponent("StartStage") as StartStage;
		guiLabel = GetComponentsInChildren<GUITexture>();
		stageClear = transform.Find("StageClear").gameObject;
		stageFail = transform.Find("StageFail").gameObject;
		tips = transform.Find("tips").gameObject;
		originalMoneyObject = transform.Find("original Money").gameObject;
		earnMoneyObject = transform.Find("earn Money").gameObject;
		finalMoneyObject = transform.Find("final Money").gameObject;
		originalMoneyScript = originalMoneyObject.GetComponent<DisplayNumbers>();
		earnMoneyScript = earnMoneyObject.GetComponent<DisplayNumbers>();
		finalMoneyScript = finalMoneyObject.GetComponent<DisplayNumbers>();
		restartButton = transform.Find("RestartButton").gameObject.GetComponent<GUITextureButton>();
		nextButton = transform.Find("NextButton").gameObject.GetComponent<GUITextureButton>();
		quitButton = transform.Find("QuitButton").gameObject.GetComponent<GUITextureButton>();
		restartButton.buttonEventHandler += this.OnButtonClick;
		nextButton.buttonEventHandler += this.OnButtonClick;
		quitButton.buttonEventHandler += this.OnButtonClick;
		energyButton = transform.Find("EnergyButton").gameObject.GetComponent<GUITextureButton>();
		energyButton.buttonEventHandler += this.OnButtonClick;
		stageProgresNum = transform.Find("StageNum").gameObject.GetComponent<DisplayNumbers>();
		
		setDisplay(false);
	}
	
	void Update()
	{
		// flag is true only when no purchase is underway and the stage has ended, whether by
		// GameOver or GameFinished.
		bool flag = !ItemmallBuyPaneInGame.Instance.IsBuying && (stageScript.GetStageState() == StartStage.StageState.GameOver ||
			stageScript.GetStageState() == StartStage.StageState.GameFinished);
		
		if (!display && flag) {
			bool showLevelCompleteDialog = false;
			if(stageScript.GetStageState() == StartStage.StageState.GameFinished){
				if(!delayDisplay){
					// realtimeSinceStartup does not depend on Time.timeScale, so the two-second
					// wait is measured in real time.
					delayTime = Time.realtimeSinceStartup;
					delayDisplay = true;
				}else{
					if(Time.realtimeSinceStartup -  delayTime >= 2){
						// On each frame after the delay where an unlock is still needed and no
						// purchase is underway, unlockMapStage is called instead of showing the
						// dialog. Once IsBuying is true, flag is false and this branch is skipped.
						if(stageScript.needUnlockStage()){
							ItemmallBuyPaneInGame.Instance.unlockMapStage();
						}else{
							showLevelCompleteDialog = true;
						}
					}
				}
			}else{
				showLevelCompleteDialog = true;
			}
			
			if(showLevelCompleteDialog){
				stageProgresNum.UpdateNumber(stageScript.stage);
				// The money before this round is money minus the round score. For example, money
				// 500 and score 120 show 380, 120 and 500.
				originalMoneyScript.UpdateNumber(IronSlaysMain.money-Player.score);
				earnMoneyScript.UpdateNumber(Player.score);
				finalMoneyScript.UpdateNumber(IronSlaysMain.money);
				setDisplay(true);
			}
			
		} else if (display && !flag) {
			// Hides the dialog as soon as the stage leaves its end states or a purchase starts.
			setDisplay(false);
		}
	}

	private void OnButtonClick(string buttonName)
	{
		// Clicks during a purchase are dropped, so no stage change happens while the buy pane is
		// in use.
		if(ItemmallBuyPaneInGame.Instance.IsBuying){
			return;
		}
		if (buttonName == "Quit") {
			stageScript.SetStageState(StartStage.StageState.End);
		} else if (buttonName == "Next") {
			bool lockCheck = false;
			// If the next stage is locked, Next opens the unlock purchase instead of advancing and
			// leaves the score and state unchanged.
			if(stageScript.needUnlockStage()){
				ItemmallBuyPaneInGame.Instance.unlockMapStage();
				lockCheck = true;			
			}
			
			if(!lockCheck){
				// The score is cleared before restarting so the next round's earnings start from
				// zero.
				Player.score = 0;
				stageScript.SetStageState(StartStage.StageState.Restart);
				stageScript.Restart();
			}
		} else if (buttonName == "Restart") {
			Player.score = 0;
			stageScript.SetStageState(StartStage.StageState.Restart);
			stageScript.Restart();
		} else if (buttonName == "Energy") {
			ItemMallManager manager = ItemMallManager.Instance;
			if(manager != null){
				// The SKU index depends on the Android pay method. With no ItemMallManager
				// instance the click does nothing.
				if(manager.androidPayMethod == ItemMallManager.AndroidPayMethod.CM){
					manager.MsgRequestPurchase(ItemMallManager.skus[0]);
				}else{
					manager.MsgRequestPurchase(ItemMallManager.skus[1]);
				}
			}
		}
	}
	
	private void setDisplay(bool display)
	{
		
		foreach (var ele in guiLabel){
			ele.enabled = display;
		}
		
		// The state is read at call time to pick the fail or clear layout. In any other state,
		// such as during Start, only Restart and Next are toggled, and tips, StageFail and
		// StageClear keep their current active state.
		if (stageScript.GetStageState() == StartStage.StageState.GameOver) {
			tips.active = display;
			stageFail.active = display;
			restartButton.gameObject.active = display;
			stageClear.active = false;
			nextButton.gameObject.active = false;
		} else if (stageScript.GetStageState() == StartStage.StageState.GameFinished) {
			tips.active = false;
			stageFail.active = false;
			restartButton.gameObject.active = false;
			stageClear.active = display;
			nextButton.gameObject.active = display;
		} else {
			restartButton.gameObject.active = display;
			nextButton.gameObject.active = display;
		}
		
		// Quit and Energy follow display in every state.
		quitButton.gameObject.active = display;
		energyButton.gameObject.active = display;
		
		this.display = display;
	}
}
