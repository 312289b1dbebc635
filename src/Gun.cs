/*
 * Holds a gun's serialized GunProperty and its owner GameObject. RobotSelection values can
 * overwrite the numeric attributes.
 */
using UnityEngine;
using System;

public class Gun : MonoBehaviour {
	
	/// <summary>
	/// Serializable so Unity stores and edits it as part of the Gun component.
	/// </summary>
	[System.Serializable]
	public class GunProperty {
		public GunType gunType;
		public int power;
		public GunDir gunDir;
		public float freq;
		public float coolDownInc;
		public float coolDownUsage;
		public float angle;
		public int bulletNum;
		public GameObject bullet;
		public GameObject bullet_super;
	}
	
	public enum GunType {
		MachineGun = 1,
		ShotGun = 2,
		LaserGun = 3,
		Launcher   = 4
	};
	
	public enum GunDir {
		Front = 1,
		Side   = 2
	};
	
	public enum GunPosition{
		None = 0,
		Gun = 1,
		ShoulderGun = 2
	};
	
	public GunProperty gunProperty;
	
	private GameObject curPlayer;
	
	// Use this for initialization
	void Awake () {
		// For guns with more than one bullet, a spread angle outside (0, 180] is set to 180. For
		// example, 0 or 270 becomes 180 while 45 stays. Single-bullet guns keep any angle.
		if(gunProperty.bulletNum > 1)
		{
			if(gunProperty.angle > 180.0f || gunProperty.angle <= 0)
			{
				gunProperty.angle = 180.0f;
			}
		}
	}
	public GunProperty GetGunProperty()
	{
		// Returns the live object, so a caller that changes its fields changes this gun.
		return gunProperty;
	}
	
	public GunType GetGunType(){ 
		return gunProperty.gunType; 
	}
	
	public GunDir GetGunDir(){ 
		return gunProperty.gunDir; 
	}
	
	
	public void SetOwner(GameObject owner) {
		curPlayer = owner;
	}
	
	public GameObject GetOwner() {
		return curPlayer;
	}
	
	/// <summary>
	/// Copies six numeric fields and leaves gunType, gunDir and the bullet objects as they were.
	/// The Awake angle check is not repeated here, so the values are taken as given.
	/// </summary>
	public void SetGunAttrProperty(RobotSelection.GunAttrProperty attrPty) {
		this.gunProperty.power = attrPty.power;
		this.gunProperty.freq = attrPty.freq;
		this.gunProperty.coolDownInc = attrPty.coolDownInc;
		this.gunProperty.coolDownUsage = attrPty.coolDownUsage;
		this.gunProperty.angle = attrPty.angle;
		this.gunProperty.bulletNum = attrPty.bulletNum;
	}
}
