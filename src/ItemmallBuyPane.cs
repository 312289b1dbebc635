/*
 * Singleton Yes/No purchase dialog for the factory screen. unlockMapStage and buyMoneyOrEnergy set
 * a BuyState and a label texture, then show the dialog. Update keeps it visible only while a state
 * is set and the factory is in ChooseMap, or in ChooseRobot with a non-Idle choose-robot state.
 * Yes plays the first clip and, depending on the state, asks StartFactory to buy a product from
 * ItemMallManager.skus; No plays the second clip. Every hide resets BuyState to NONE, so a dialog
 * that Update hides has to be requested again.
 */
using UnityEngine;

public class ItemmallBuyPane : CustomLabel {
	
	public enum BuyState {
		NONE = 0,
		UNLOCK_MAP_STAGE = 1,
		BUY_MONEY = 2,
		BUY_ENERGY = 3,
	}
	
	private StartFactory factoryScript;
	
	private GUITexture[] guiLabel;
	private GUITexture guiTextureLabel;
	
	private GUITextureButton quitYesButton;
	private GUITextureButton quitNoButton;
	private GameObject achievementButton;
	private GameObject startButton;
	private GameObject exitButton;
	private GameObject logo;
	
	private bool moneyNotEnough;
	private bool energyNotEnough;
	
	private bool display;
	private BuyState buyState;
	
	public Texture2D[] labelList;
	
	public AudioClip[] audioClip;
	
	private static ItemmallBuyPane _instance;
	void Awake()
	{
	    // A duplicate pane destroys its own GameObject; the first one stays as Instance.
	    if(_instance != null)
	    {
	        Destroy(gameObject);
	        return;
	    }
	    _instance = this;
	}
	void OnDestroy()
	{
	    // Only the registered pane clears Instance.
	    if(_instance == this)
	    {
	       _instance = null;
	    }
	}
	public static ItemmallBuyPane Instance {
	    get{return _instance;}
	}
	
	
	// Use this for initialization
	void Start () {
		
		GameObject startFactory = GameObject.Find("StartFactory");
		factoryScript = startFactory.GetComponent("StartFactory") as StartFactory;
		
		guiLabel = this.GetComponentsInChildren<GUITexture>();
		
		guiTextureLabel = transform.Find("Label").gameObject.GetComponent<GUITexture>();
		quitYesButton = transform.Find("YesButton").gameObject.GetComponent<GUITextureButton>();
		quitNoButton = transform.Find("NoButton").gameObject.GetComponent<GUITextureButton>();
		
		quitYesButton.buttonEventHandler += OnButtonClick;
		quitNoButton.buttonEventHandler += OnButtonClick;
		
		// Starts hidden, which also leaves BuyState at NONE.
		setDisplay(false);
		
	}
	
	void Update () {
		
		// e.g. a BUY_MONEY request made while ChooseRobot is Idle is dropped on the next frame,
		// because hiding clears the state.
		if(buyState != BuyState.NONE
			&& ((factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot 
							&& factoryScript.GetChooseRobotState() != StartFactory.ChooseRobotState.Idle)
				|| factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseMap)
			) {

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
			
			// audioClip needs at least two entries: index 0 for Yes and index 1 for No.
			audio.clip = audioClip[0];
			audio.Play();

			// Unlocking only closes the dialog; no purchase is requested here.
			if(buyState == BuyState.UNLOCK_MAP_STAGE){
				
				setDisplay(false);	// hide this dialog
				
			}
			else if(buyState == BuyState.BUY_MONEY){
				
				factoryScript.requestPurchase(ItemMallManager.skus[0]);
				setDisplay(false);	// hide this dialog
				
			}
			else if(buyState == BuyState.BUY_ENERGY){
				
				ItemMallManager itemMallManager = ItemMallManager.Instance;
				if(itemMallManager != null){
					// The pay method chooses the SKU: CM uses the first and anything else the
					// second. If there is no ItemMallManager instance, the dialog stays open.
					if(itemMallManager.androidPayMethod == ItemMallManager.AndroidPayMethod.CM) {
						factoryScript.requestPurchase(ItemMallManager.skus[0]);
					}
					else {
						factoryScript.requestPurchase(ItemMallManager.skus[1]);
					}
					setDisplay(false);	// hide this dialog
				}
				
				
			}
			
		}
		else if(buttonName == "No") {
			
			audio.clip = audioClip[1];
			audio.Play();
			
			setDisplay(false);
			
		}
		
	}
	
	public void unlockMapStage() {
		
		buyState = BuyState.UNLOCK_MAP_STAGE;
		
		guiTextureLabel.texture = labelList[0];
		
		setDisplay(true);
	}
	
	public void buyMoneyOrEnergy(bool moneyNotEnough, bool energyNotEnough) {
		
		this.moneyNotEnough = moneyNotEnough;
		this.energyNotEnough = energyNotEnough;
		
		// Money takes precedence: if both flags are true, only the money dialog shows; if neither
		// is true, nothing changes.
		if(this.moneyNotEnough){
			
			buyState = BuyState.BUY_MONEY;
			// labelList needs at least three entries: 0 for unlock, 1 for energy and 2 for money.
			guiTextureLabel.texture = labelList[2];
			setDisplay(true);
			
		}else if(this.energyNotEnough){
			
			buyState = BuyState.BUY_ENERGY;
			guiTextureLabel.texture = labelList[1];
			setDisplay(true);
		}
		
	}
	
	private void setDisplay(bool display) {
		
		foreach(GUITexture guiTexture in guiLabel) {
			guiTexture.enabled = display;
		}
		
		// Deactivating the button GameObjects also stops their Update, so hidden buttons ignore
		// touches.
		quitYesButton.gameObject.active = display;
		quitNoButton.gameObject.active = display;
		
		this.display = display;
		
		if(!this.display) {
			buyState = BuyState.NONE;
		}
		
	}
	
	public bool IsDisplay {
		get {
			return display;
		}
	}
	
}
