using UnityEngine;

/// <summary>
/// The right (sub weapon B) shoulder gun's shooting: keeps its slot and its gun.
/// </summary>
public class ShoulderGunRShooting : MonoBehaviour {
	
	private GameObject slot;
	private GameObject shoulderGun;
	
	public void SetSlot(GameObject newSlot) {
		slot = newSlot;
	}
	
	public void ChangeShoulderGun(GameObject gun) {
		shoulderGun = gun;
	}
}
