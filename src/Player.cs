using UnityEngine;

/// <summary>
/// The robot's stats and sword, on the robot body prefab (tag "Player").
/// </summary>
public class Player : MonoBehaviour {
	
	public static int lives;
	public static int score;
	
	public int armor;
	public float speed;
	public int power;
	
	private GameObject sword;
	private int swordPower;
	private float swordAttackRange;
	
	public void AddArmor(int value) {
		armor += value;
	}
	
	public void AddSpeed(float value) {
		speed += value;
	}
	
	public void AddPower(int value) {
		power += value;
	}
	
	/// <summary>
	/// The scene's fire stick.
	/// </summary>
	public GameObject GetRStick() {
		return GameObject.Find("FireStick");
	}
	
	public int GetSwordPower() {
		return swordPower;
	}
	
	public void SetSwordPower(int value) {
		swordPower = value;
	}
	
	public float GetSwordAttackRange() {
		return swordAttackRange;
	}
	
	public void SetSwordAttackRange(float value) {
		swordAttackRange = value;
	}
	
	public void SetSword(GameObject newSword) {
		sword = newSword;
	}
	
	/// <summary>
	/// Hands the sword, its power and range to the Wielding, where the robot has one.
	/// </summary>
	public void EquipChanged() {
		Wielding wielding = GetComponent<Wielding>();
		if(wielding) {
			wielding.SetSword(sword);
			wielding.SetPower(swordPower);
			wielding.SetAttackRange(swordAttackRange);
		}
	}
}
