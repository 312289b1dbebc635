/*
 * A purchase button that asks the factory to buy the item-mall SKU chosen by itemName. MyGUIButton
 * supplies the press flag, the factory reference and the Touched and PlaySound helpers. This class
 * overrides only touch detection and the action.
 */
using UnityEngine;

public class NewChooseBuyButton : MyGUIButton {
	
	public ItemMallManager.ItemName itemName;
	
	void Start() {
		GameObject factory = GameObject.Find("StartFactory");
		FactoryScript = factory.GetComponent("StartFactory") as StartFactory;
	}
	
	public override void DetectTouch() {
		int numTap = Input.touchCount;
		// With no fingers down, the pending press is cleared and the scan is skipped.
		if (numTap == 0) {
			touchBegan = false;
			return;
		}
		// Any number of touches is scanned here, and the first touch over the button decides the
		// outcome.
		for (int i = 0; i < numTap; i++) {
			Touch touch = Input.GetTouch(i);
			if (guiTexture.HitTest(touch.position, Camera.main)) {
				switch (touch.phase) {
				case TouchPhase.Began:
					touchBegan = true;
					Touched(true);
					break;
				case TouchPhase.Stationary:
				case TouchPhase.Moved:
					Touched(true);
					break;
				case TouchPhase.Ended:
					if (touchBegan) {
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
		}
	}
	
	void OnMouseDown() {
            Debug.Log("Buy Item Mall Item: " + ItemMallManager.skus[(int)itemName]);
		PerformAction();
	}
	
	public override void PerformAction() {
		PlaySound();
		// The integer value of itemName indexes ItemMallManager.skus, so the enum order and the
		// array order must agree.
		FactoryScript.requestPurchase(ItemMallManager.skus[(int)itemName]);
	}	
	
	void ShowEffect() {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0.002f, "time", 1.4f, "looptype", iTween.LoopType.none));
	}
}
