/*
 * Singleton in-stage Yes/No dialog for buying energy. In Start it registers with the
 * ItemMallManager instance for purchase success and failure callbacks, and it removes them in
 * OnDestroy. The request methods set a BuyState, and for energy the label too, then show the
 * dialog; Update keeps it visible only while a state is set. Yes in an energy state buys the
 * second SKU and sets isBuying until a callback arrives. Callbacks and No both clear RevivePane's
 * WaitBuyEnergy flag.
 */
using UnityEngine;

public class ItemmallBuyPaneInGame : CustomLabel {
	
	public enum BuyState {
		NONE = 0
		, UNLOCK_MAP_STAGE = 1
		, UP_ROBOT_LEVEL = 2
		, REVIVE_BUY_ENERGY = 3
		, BUY_ENERGY = 4
	}
	
	private StartStage stageScript;
	
	private GUITexture[] guiLabel;
	private GUITexture guiTextureLabel;
	private GUITexture popSmallBg;
	
	private GUITextureButton quitYesButton;
	private GUITextureButton quitNoButton;

	private bool display;
	private bool isBuying;
	private BuyState buyState;
	
	public Texture2D[] labelList;
	
	public AudioClip[] audioClip;
	
	private static ItemmallBuyPaneInGame _instance;
	void Awake()
	{
	    if(_instance != null)
	    {
	        Destroy(gameObject);
	        return;
	    }
	    _instance = this;
	}
	void OnDestroy()
	{
	    if(_instance == this)
	    {
			// Start assigned these fields outright, so setting them to null removes whatever
			// handler they hold, not only this pane's.
			ItemMallManager.Instance.purchasedEvent = null;
			ItemMallManager.Instance.purchaseFailEvent = null;
	        _instance = null;
	    }
	}
	public static ItemmallBuyPaneInGame Instance {
	    get{return _instance;}
	}
	
	
	// Use this for initialization
	void Start () {
		
		GameObject startStage = GameObject.Find("StartStage");
		stageScript = startStage.GetComponent("StartStage") as StartStage;
		
		guiLabel = this.GetComponentsInChildren<GUITexture>();
		
		guiTextureLabel = transform.Find("Label").gameObject.GetComponent<GUITexture>();
		popSmallBg = transform.Find("PopSmallBg").gameObject.GetComponent<GUITexture>();
		quitYesButton = transform.Find("YesButton").gameObject.GetComponent<GUITextureButton>();
		quitNoButton = transform.Find("NoButton").gameObject.GetComponent<GUITextureButton>();
		
		quitYesButton.buttonEventHandler += OnButtonClick;
		quitNoButton.buttonEventHandler += OnButtonClick;
		
		// Plain assignment replaces any handler already set on the manager.
		ItemMallManager.Instance.purchasedEvent = ProcessProductEffect;
		ItemMallManager.Instance.purchaseFailEvent = MsgProductPurchaseFailed;
		
		setDisplay(false);
		
	}
	
	void Update () {
		
		// Because every hide resets BuyState, this follows the requests only and never checks
		// stage state.
		if(buyState != BuyState.NONE){
			
			if(!display) {
				setDisplay(true);
			}
				
		}
		else {
			if(display){
				setDisplay(false);
			}
		}
		
	}
	
	void OnButtonClick(string buttonName) {
		
		if(buttonName == "Yes") {
			
			audio.clip = audioClip[0];
			audio.Play();
			
			// Yes in UNLOCK_MAP_STAGE or UP_ROBOT_LEVEL only plays the sound and leaves the dialog
			// open.
			if(buyState == BuyState.BUY_ENERGY
				|| buyState == BuyState.REVIVE_BUY_ENERGY){
				
				// Set before hiding, so IsBuying stays true through the purchase even after
				// display turns false.
				isBuying = true;
				ItemMallManager.Instance.MsgRequestPurchase(ItemMallManager.skus[1]);
				
				setDisplay(false);	// hide this dialog
				
			}
			
		}
		else if(buttonName == "No") {
			
			audio.clip = audioClip[1];
			audio.Play();
			
			// RevivePane.Instance must exist when No is pressed, or this line throws.
			RevivePane.Instance.WaitBuyEnergy = false;
			
			if(display) {
				setDisplay(false);
			}
			
		}
		
	}
	
	/// <summary>
	/// This and upRobotLevel show the dialog without setting the label, so it keeps whatever
	/// texture it last had.
	/// </summary>
	public void unlockMapStage() {
		
		buyState = BuyState.UNLOCK_MAP_STAGE;
		
		setDisplay(true);
	}
	
	public void upRobotLevel() {
		
		buyState = BuyState.UP_ROBOT_LEVEL;
		
		setDisplay(true);
	}
	
	public void reviveBuyEnergy() {
		
		buyState = BuyState.REVIVE_BUY_ENERGY;
		
		guiTextureLabel.texture = labelList[0];
		
		setDisplay(true);
	}
	
	public void buyEnergy() {
				
		buyState = BuyState.BUY_ENERGY;
		guiTextureLabel.texture = labelList[0];
		
		setDisplay(true);
	}
	
	private void setDisplay(bool display) {
		
		foreach(GUITexture guiTexture in guiLabel) {
			guiTexture.enabled = display;
		}
		
		popSmallBg.enabled = display;
		guiTextureLabel.enabled = display;
		
		quitYesButton.gameObject.active = display;
		quitNoButton.gameObject.active = display;
		
		this.display = display;
		
		if(!display) {
			buyState = BuyState.NONE;
		}
		
	}
	
	public bool IsDisplay {
		get {
			return display;
		}
	}
	
	/// <summary>
	/// True while the dialog is open, or while a purchase started from it has not yet reported
	/// back.
	/// </summary>
	public bool IsBuying {
		get {
			return display || isBuying;
		}
	}
	
	/**
	 * ItemMallManager.cs Delegate
	 */
	private void ProcessProductEffect(string productIdentifier) {
		
		this.isBuying = false;
		
		IronSlaysMain ironSlaysMainScript = stageScript.getIronSlaysMain();
		
		// Only the second SKU grants anything: 15 energy, counted as an item-mall purchase, after
		// which the stage's energy display is refreshed from IronSlaysMain.enegy.
		if(productIdentifier == ItemMallManager.skus[1]) {
			
			ironSlaysMainScript.UpdateEnegy(15);
			
			ironSlaysMainScript.UpdateItemmallCount();
			
			stageScript.UpdateEnergyNumber(IronSlaysMain.enegy);
		}
		
		RevivePane.Instance.WaitBuyEnergy  = false;
	}
	
	/// <summary>
	/// Clears the pending purchase, plays the No sound, releases RevivePane's wait and closes the
	/// dialog if it is open.
	/// </summary>
	public void MsgProductPurchaseFailed(string error) {

		this.isBuying = false;
		
		audio.clip = audioClip[1];
		audio.Play();
		
		RevivePane.Instance.WaitBuyEnergy  = false;
		
		if(display) {
			setDisplay(false);
		}
	}
	/// <summary>
	/// Not registered with ItemMallManager in Start; it does the same steps as a failure.
	/// </summary>
	public void MsgProductPurchaseCancelled(string error) {
		
		this.isBuying = false;
		
		audio.clip = audioClip[1];
		audio.Play();
		
		RevivePane.Instance.WaitBuyEnergy  = false;
		
		if(display) {
			setDisplay(false);
		}
	}
	
	public void MsgReceiptValidate(string productIdAndQty) {
		
	}
}
