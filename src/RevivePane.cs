using UnityEngine;

public class RevivePane : MonoBehaviour {
	
	public static RevivePane Instance;
	
	// True while reviving waits for an energy purchase.
	public bool WaitBuyEnergy;
	
	void Awake() {
		Instance = this;
	}
}
