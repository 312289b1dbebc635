/*
 * Remembers the object that owns this booster; SetOwner replaces any earlier owner.
 */
using UnityEngine;

public class Booster : MonoBehaviour {
	
	private GameObject owner;
	
	public void SetOwner(GameObject newOwner) {
		owner = newOwner;
	}
}
