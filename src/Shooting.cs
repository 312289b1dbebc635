using UnityEngine;

/// <summary>
/// The main weapon's shooting: keeps the fire stick and the gun.
/// </summary>
public class Shooting : MonoBehaviour {
	
	private GameObject firingStick;
	private GameObject gun;
	
	public void SetFiringStick(GameObject stick) {
		firingStick = stick;
	}
	
	public void ChangeGun(GameObject newGun) {
		gun = newGun;
	}
}
