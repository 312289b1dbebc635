using UnityEngine;

public class Sword : MonoBehaviour {
	
	private GameObject owner;
	
	public void SetOwner(GameObject newOwner) {
		owner = newOwner;
	}
}
