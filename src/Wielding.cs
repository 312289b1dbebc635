using UnityEngine;

/// <summary>
/// The sword's use: keeps the sword, its power and its attack range.
/// </summary>
public class Wielding : MonoBehaviour {
	
	private GameObject sword;
	private int power;
	private float attackRange;
	
	public void SetPower(int newPower) {
		power = newPower;
	}
	
	public void SetAttackRange(float range) {
		attackRange = range;
	}
	
	public void SetSword(GameObject newSword) {
		sword = newSword;
	}
}
