using UnityEngine;

/// <summary>
/// The robot's parts and the chosen ones, kept across scene loads (tag "RobotSelection").
/// </summary>
public class RobotSelection : MonoBehaviour {
	
	// Each value is that map's scene index.
	public enum AchMapType {
		Factory = 1,
		Jungle = 2
	}
	
	public enum AchMethodType {
		Gun
	}
	
	public enum AchTargetType {
		Mob
	}
	
	[System.Serializable]
	public class LevelUpAttr {
		public int armor;
		public float speed;
		public int power;
		public int slot;
		public float weaponCdInc;
		public float weaponCdUsage;
		public int price;
	}
	
	[System.Serializable]
	public class GunAttrProperty {
		public int power;
		public float freq;
		public float coolDownInc;
		public float coolDownUsage;
		public float angle;
		public int bulletNum;
	}
	
	[System.Serializable]
	public class SwordProperty {
		public GameObject sword;
		public float attackRange;
		public int power;
	}
	
	[System.Serializable]
	public class AttrPart {
		// 0: locked.
		public int enabledLevel;
		public LevelUpAttr[] levelUpAttrs;
		
		/// <summary>
		/// Levels count from 1; null at 0 or past the last level.
		/// </summary>
		public LevelUpAttr getLevelUpAttr(int level) {
			if(level < 1 || level > levelUpAttrs.Length) {
				return null;
			}
			return levelUpAttrs[level - 1];
		}
		
		public void SetEnabledLevel(int level) {
			enabledLevel = level;
		}
	}
	
	[System.Serializable]
	public class AttrBody : AttrPart {
		public GameObject body;
	}
	
	[System.Serializable]
	public class AttrBooster : AttrPart {
		public GameObject booster;
	}
	
	[System.Serializable]
	public class AttrMainWeapon : AttrPart {
		public GameObject gun;
		public GunAttrProperty gunProperty;
		public Texture changeGunBtnTexture;
		public SwordProperty swordProperty;
		
		public SwordProperty getSwordProperty() {
			return swordProperty;
		}
	}
	
	[System.Serializable]
	public class AttrSubWeaponA : AttrPart {
		public GameObject subWeapon;
		public GunAttrProperty gunProperty;
	}
	
	[System.Serializable]
	public class AttrSubWeaponB : AttrPart {
		public GameObject subWeapon;
		public GunAttrProperty gunProperty;
	}
	
	[System.Serializable]
	public class AttrCore : AttrPart {
	}
	
	public AttrBody[] attrBodyArray;
	public AttrBooster[] attrBoosterArray;
	public AttrMainWeapon[] attrMainWeaponArray;
	public AttrSubWeaponA[] attrSubWeaponAArray;
	public AttrSubWeaponB[] attrSubWeaponBArray;
	public AttrCore[] attrCoreArray;
	
	// The chosen parts; -1: none.
	public int bodyId = -1;
	public int boosterId = -1;
	public int mainWeaponId = -1;
	public int subWeaponAId = -1;
	public int subWeaponBId = -1;
	public int coreId = -1;
	public bool autoAim;
	
	void Awake() {
		DontDestroyOnLoad(this);
	}
	
	private static T GetAttr<T>(T[] array, int i) where T : AttrPart {
		if(i < 0 || i >= array.Length) {
			return null;
		}
		return array[i];
	}
	
	public AttrBody GetAttrBody(int i) { return GetAttr(attrBodyArray, i); }
	public AttrBooster GetAttrBooster(int i) { return GetAttr(attrBoosterArray, i); }
	public AttrMainWeapon GetAttrMainWeapon(int i) { return GetAttr(attrMainWeaponArray, i); }
	public AttrSubWeaponA GetAttrSubWeaponA(int i) { return GetAttr(attrSubWeaponAArray, i); }
	public AttrSubWeaponB GetAttrSubWeaponB(int i) { return GetAttr(attrSubWeaponBArray, i); }
	public AttrCore GetAttrCore(int i) { return GetAttr(attrCoreArray, i); }
	
	public int GetBodyId() { return bodyId; }
	public int GetBoosterId() { return boosterId; }
	public int GetMainWeaponId() { return mainWeaponId; }
	public int GetSubWeaponAId() { return subWeaponAId; }
	public int GetSubWeaponBId() { return subWeaponBId; }
	public int GetCoreId() { return coreId; }
	public bool GetAutoAim() { return autoAim; }
}
