using UnityEngine;

/// <summary>
/// The left (sub weapon A) shoulder gun's shooting: keeps its slot and its gun.
/// </summary>
public class ShoulderGunShooting : MonoBehaviour {
	
	private GameObject slot;
	private GameObject shoulderGun;
	
	public void SetSlot(GameObject newSlot) {
		slot = newSlot;
	}
	
	public void ChangeShoulderGun(GameObject gun) {
		shoulderGun = gun;
	}
}
