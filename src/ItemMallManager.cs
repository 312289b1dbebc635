/*
 * Keeps one persistent item-mall object that runs purchases as a state machine over a Google
 * payment gateway. Start builds the gateway and enters Init, which initializes it; the init
 * callback moves to Idle whether or not it succeeded. MsgRequestPurchase is accepted only in Idle:
 * it stores the product id and enters Purchase. The result raises purchasedEvent with that id or
 * purchaseFailEvent, then returns to Idle.
 */
using UnityEngine;
using System.Collections;

public class ItemMallManager : StateMachineBase
{
	public enum State
	{
		Init,
		Idle,
		Purchase,
	}
	
	public enum AndroidPayMethod
	{
		GOOGLE_MARKET,
		SMK,
		KPAY,
		ASIAPAY,
		SAMSUNG_PLASMA,
		UNICOM_VAC,
		CM,
		MMPay,
	}
	
	/// <summary>
	/// Several names share a value, so ENERGY_10, UNLOCK_STAGE and MONEY_150000 compare equal.
	/// </summary>
	public enum ItemName
	{
		//--0--
		MONEY_150000 = 0, ENERGY_10 = 0, UNLOCK_STAGE = 0,
		//--1--
		ENERGY_15 = 1,
		//--2--
		MONEY_ENERGY = 2
	}
		
	public AndroidPayMethod androidPayMethod;
	
	public System.Action<string> purchasedEvent;
	public System.Action<string> purchaseFailEvent;
	
	private IPaymentGateway paymentGateway;
	
	public static string marketKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	public static string productPrefix = "com.albelix.armorslays2.cht.";
	public static string[] skus = { 
		productPrefix + "money150000cht", 
		productPrefix + "energy15cht", 
		productPrefix + "moneyenegycht" 
	};
	
	private static string currentProductId = string.Empty;
	
	private static ItemMallManager instance = null;
	public static ItemMallManager Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		// A second copy destroys its whole GameObject and leaves the first instance in place.
		if ( instance != null ) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
			DontDestroyOnLoad(this);
		}
	}
	
	void Start()
	{
		paymentGateway = PaymentGatewayFactory.CreatePaymentGateway(
			PaymentGatewayFactory.PaymentMethod.GOOGLE_MARKET
		);
		
		CurrentState = State.Init;
	}
	
	IEnumerator Init_EnterState()
	{
		paymentGateway.Initialize(OnInitCompleted);
		yield return null;
	}
	
	void OnInitCompleted(bool isSucceed)
	{
		CurrentState = State.Idle;
	}
	
	IEnumerator Purchase_EnterState()
	{
		paymentGateway.Purchase(currentProductId, OnPurchaseCompleted);
		yield return null;
	}
	
	void OnPurchaseCompleted(bool isSucceed)
	{		
		if( isSucceed ) {			
			if ( purchasedEvent != null ) {
				purchasedEvent(currentProductId);
			}
		} else {
			if ( purchaseFailEvent != null ) {
				purchaseFailEvent("purchase failed");
			}
		}
		
		CurrentState = State.Idle;
	}
	
	public void MsgRequestPurchase(string productId)
	{
		// Requests made during Init or during an ongoing purchase are dropped without notice, so
		// only one purchase is in flight at a time.
		if (!CurrentState.Equals(State.Idle)) return;
		
		currentProductId = productId;
		
		CurrentState = State.Purchase;
	}
	
	void OnDestroy()
	{
		if ( paymentGateway != null ) paymentGateway.Destroy();
	}	
}
