/*
 * Sets up and runs one battle stage. Awake resets the static mob counters and hides the joysticks.
 * Start finds or creates the shared RobotSelection and IronSlaysMain objects, applies their saved
 * part levels, then spawns the player body and attaches its parts, with the booster's slot count
 * deciding how many extra parts fit. Update holds the Loading state for three seconds while the
 * intro textures show, then switches to Start. SetStageState, Restart and Quit handle pausing
 * through Time.timeScale, saving the score and leaving the scene. Spawners and mobs share the
 * static counters and the activeMobs table through AddMob, RemoveMob and EffectMob.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartStage : MonoBehaviour
{
	//================================================================================

	//all
	public static StageState stageState = StageState.Undefined;
	/// <summary>
	/// Time the current state began: Awake sets it for Loading, and Update measures the
	/// three-second intro from it and resets it when Start begins.
	/// </summary>
	public static float stageTime = 0;
	public static int totalMobSpawnedCount = 0;
	public static int totalMobKilledCount = 0;
	public static int mobCount = 0;//the mob alived in the stage!
	/// <summary>
	/// Awake copies this from maxMobCount, and CanSpawnMob compares the live count against it.
	/// </summary>
	public static int maxCount = 0;//the max count of mob alived at the same time!
	/// <summary>
	/// Keys are mob GameObjects and values are true; EffectMob only visits entries whose value is
	/// true, and Awake rebuilds the table for each stage.
	/// </summary>
	public static Hashtable activeMobs;
	public static float curTimeScale = 0;
	public enum BuffType {
		Undefined = -1,
		CoolDown = 0,
		Explode = 1,
		FirePower = 2
	}
	/// <summary>
	/// SetStageState pauses time on entering Pause, PendingRevive, GameOver or GameFinished,
	/// resumes it on returning to Start from Pause, Restart, Quit or PendingRevive, and leaves the
	/// scene on End.
	/// </summary>
	public enum StageState {
		Undefined = 0,
		Loading = 1,
		Start = 2,
		Pause = 3,
		Restart = 4,
		Quit = 5,
		GameOver = 6,
		End = 7,
		LoadFactory = 8,
		PendingRevive = 9,
		GameFinished = 10
	}
	
	//ui parameters
	public bool useLocalInput = false;
	/// <summary>
	/// Picks which saved stage number and score or kill records are used, and Restart reloads the
	/// scene whose index equals this value.
	/// </summary>
	public RobotSelection.AchMapType mapType = RobotSelection.AchMapType.Factory;
	/// <summary>
	/// LoadShooting hands slot1 to the left shoulder-gun shooter and slot2 to the right one.
	/// </summary>
	public GameObject slot1;
	public GameObject slot2;
	public GameObject displayScore;
	
	//useLocalInput debug mode
	private GameObject booster;
	private GameObject gun;
	private GameObject shoulderGun;
	private GameObject shoulderGun_R;
	private GameObject sword;
	
	//prefab parameters
	public GameObject robotSelection;
	public GameObject ironSlaysMain;
	
	//config parameters
	public int stage = 0;
	/// <summary>
	/// Part ids in local-input mode, where -1 means use the player's selection instead.
	/// </summary>
	public int bodyId = -1;
	public int boosterId = -1;
	public int mainWeaponId = -1;
	public int subWeaponAId = -1;
	public int subWeaponBId = -1;
	public int coreId = -1;
	/// <summary>
	/// Becomes the static maxCount and sizes the activeMobs table, with two spare entries.
	/// </summary>
	public int maxMobCount = 0;
	
	//members
	private GameObject curPlayer;
	private RobotSelection robotScript;
	private IronSlaysMain ironSlaysMainScript;
	/// <summary>
	/// Intro textures, kept hidden until Update shows them during Loading.
	/// </summary>
	private GUITexture[] battleStartScene;
	private DisplayNumbers battleStartSceneStage;
	/// <summary>
	/// Joystick textures, hidden in Awake and shown when the stage enters Start.
	/// </summary>
	private GUITexture[] stickTextures;
	private GUITexture btnChangeGunTexture;
	/// <summary>
	/// Holds the Yes and No buttons, which Update shows only while a Restart or Quit answer is
	/// pending.
	/// </summary>
	private GameObject[] confirmButtons;
	private PlayerScores playerScoresScript;
	/// <summary>
	/// Two entries, for the loading title and its background; either may stay null, so each use
	/// checks it first.
	/// </summary>
	private Loading[] loadingScript;
	/// <summary>
	/// Hits landed since the player was last hit; updatePlayerHitted sets it back to zero.
	/// </summary>
	private int mobComboHittedCount = 0;

	private TextureNum mobComboHittedCountScript = null;
	private TextureNum mobKillCountScript = null;
	private TextureNum mobTotalCountScript = null;
	private TextureNum energyCountScript = null;
	
	/// <summary>
	/// Id of the equipped main weapon, and the starting point for cycling to the next gun; it stays
	/// -1 until updateMainWeapon runs.
	/// </summary>
	private int _curMainWeaponId = -1;

	BossLabel bossLable = null;
	
	//================================================================================

	// Use this for initialization
	void Awake ()
	{
		// The counters are static, so they keep values from an earlier stage until reset here.
		maxCount = maxMobCount;
		totalMobSpawnedCount = 0;
		totalMobKilledCount = 0;
		mobCount = 0;
		// Capacity is maxMobCount plus two; a Hashtable grows past this if more mobs are added.
		activeMobs = new Hashtable(maxMobCount + 2);

		// Update reads Loading and stageTime to run the intro.
		stageState = StageState.Loading;
		stageTime = Time.time;
		
		GameObject battleStartSceneObj = GameObject.Find("BattleStartScene");
		
		if(battleStartSceneObj) {
			battleStartScene = battleStartSceneObj.transform.GetComponentsInChildren<GUITexture>();
			
			battleStartSceneStage = battleStartSceneObj.transform.GetComponentInChildren<DisplayNumbers>();
			
		}
		
		GameObject DualJoysticks = GameObject.Find("DualJoysticks");
		if(DualJoysticks) {
			stickTextures = DualJoysticks.transform.GetComponentsInChildren<GUITexture>();
		}
		
		if(stickTextures.Length > 0) {
			
			foreach(GUITexture stickTexture in stickTextures) {
				stickTexture.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Builds the player in this order: saved levels, then body and body stats, booster and slot
	/// count, main weapon with sword, shoulder guns and core gated by slots, shooting components,
	/// and auto aim. It then resets the score and binds the HUD counters.
	/// </summary>
	void Start() {
		
		// A RobotSelection tagged object kept from an earlier scene is reused; only when none
		// exists is the prefab instantiated.
		GameObject obj = GameObject.FindWithTag("RobotSelection");
		if(!obj)
		{
			GameObject go = Instantiate(robotSelection) as GameObject;
			robotScript = go.GetComponent("RobotSelection") as RobotSelection;
		}
		else
		{
			robotScript = obj.GetComponent("RobotSelection") as RobotSelection;
		}
		
		GameObject obj1 = GameObject.FindGameObjectWithTag("IronSlaysMain");
		if(!obj1) {
			GameObject go = Instantiate(ironSlaysMain) as GameObject;
			ironSlaysMainScript = go.GetComponent("IronSlaysMain") as IronSlaysMain;
		} else {
			ironSlaysMainScript = obj1.GetComponent("IronSlaysMain") as IronSlaysMain;
		}

		// Must run before any enabledLevel is read below, because it writes the saved levels into
		// the part attributes.
		ProcessSavedList();

		GameObject btnChangeGun = GameObject.Find("ButtonChangeGun");
		if(btnChangeGun != null)
		{
			btnChangeGunTexture = btnChangeGun.GetComponent<GUITexture>();

			GUITextureButton btnScript = btnChangeGun.GetComponent<GUITextureButton>();
			if(btnScript != null)
				btnScript.buttonEventHandler += inGameChangeGun;
		}

		// Yes and No answer Pause2Label's Restart or Quit question; Update shows them only then.
		confirmButtons = new GameObject[] { GameObject.Find("ButtonYes"), GameObject.Find("ButtonNo") };
		// Both buttons use one handler, which tells them apart by the event name it receives.
		foreach(GameObject btn in confirmButtons) {
			btn.GetComponent<GUITextureButton>().buttonEventHandler += inGameConfirm;
		}
		
		//destroy player
		GameObject obj2 = GameObject.FindGameObjectWithTag("Player");
		if(obj2) {
			
			Destroy(obj2);
		}
		
		// Example: with useLocalInput set and bodyId 2, body 2 is used; with bodyId -1 or local
		// input off, the selection's body id is used.
		int bi = -1;
		
		if(useLocalInput && bodyId != -1) {
			
			bi = bodyId;
			
		} else {
			
			bi = robotScript.GetBodyId();
		}
		
		// A negative id spawns no body, and then the whole part-loading block below is skipped.
		if(bi >= 0) {
			
			RobotSelection.AttrBody attrB = robotScript.GetAttrBody(bi);
			
			if(attrB != null) {

				if (attrB.body)
				{
					curPlayer = Instantiate(attrB.body, new Vector3(0, 1.716798f, 0), Quaternion.identity) as GameObject;
				}
			}
		}
		
		if(curPlayer) {
			
			Player curPlayerScript = curPlayer.GetComponent("Player") as Player;
			
			if(bi >= 0) {
				
				RobotSelection.AttrBody attrB = robotScript.GetAttrBody(bi);
				
				if(attrB != null) {
					
					// If no level data comes back, the body's stat bonuses are skipped, unless
					// local input is on and level 1 data exists.
					RobotSelection.LevelUpAttr attrLvUp = attrB.getLevelUpAttr(attrB.enabledLevel);

					if(useLocalInput && attrLvUp == null) {
						attrLvUp = attrB.getLevelUpAttr(1);
					}

					if(attrLvUp != null) {
						
						if (curPlayerScript != null)
						{
							curPlayerScript.AddArmor( attrLvUp.armor );
							curPlayerScript.AddSpeed( attrLvUp.speed );
							curPlayerScript.AddPower( attrLvUp.power );
						}
						
					}
					
				}
				
			}
			
			// Set from the booster's level and gating later parts: 1 allows sub weapon A, 2 adds
			// sub weapon B, 3 adds the core. With no booster it stays 0, so none of them load.
			int slotNum = 0;
			
			int bsti = -1;
			
			if(useLocalInput && boosterId != -1) {
				
				bsti = boosterId;
				
			} else {
				
				bsti = robotScript.GetBoosterId();
			}
			
			if(bsti >= 0) {
				
				RobotSelection.AttrBooster attrBst = robotScript.GetAttrBooster(bsti);
				
				if(attrBst != null) {
					
					RobotSelection.LevelUpAttr attrLvUp = attrBst.getLevelUpAttr(attrBst.enabledLevel);

					if(useLocalInput && attrLvUp == null) {
						attrLvUp = attrBst.getLevelUpAttr(1);
					}
					
					if(attrLvUp != null) {
						
						// The booster is attached only when its level data exists, so a booster
						// with no level leaves slotNum at 0.
						LoadBooster(attrBst.booster);
						
						slotNum = attrLvUp.slot;
						
						if(curPlayerScript) {
							curPlayerScript.AddSpeed( attrLvUp.speed );
						}
						
					}
					
				}
				
			}
			
			int mwi = -1;
			
			if(useLocalInput && mainWeaponId != -1) {
				
				mwi = mainWeaponId;
				
			} else {
				
				mwi = robotScript.GetMainWeaponId();
			}
			
			if(mwi >= 0) {
				
				RobotSelection.AttrMainWeapon attrMW = robotScript.GetAttrMainWeapon(mwi);
				
				if(attrMW != null) {
					
					RobotSelection.LevelUpAttr attrLvUp = attrMW.getLevelUpAttr(attrMW.enabledLevel);
					
					if(useLocalInput && attrLvUp == null) {
						attrLvUp = attrMW.getLevelUpAttr(1);
					}
					
					if(attrLvUp != null) {
						
						// updateMainWeapon looks up the level again on its own, loads the sword as
						// well, and runs LoadShooting.
						updateMainWeapon(mwi);
						
					}
					
				}
				
			}
			
			int swai = -1;
			
			if(useLocalInput && subWeaponAId != -1) {
				
				swai = subWeaponAId;
				
			} else {
				
				swai = robotScript.GetSubWeaponAId();
			}

			// The sub weapon id is read even when the slot count is too low; it is only used when
			// at least one slot is open.
			if(slotNum >= 1) {
			
				if(swai >= 0) {
					
					RobotSelection.AttrSubWeaponA attrSWA = robotScript.GetAttrSubWeaponA(swai);

					if(attrSWA != null) {
						
						RobotSelection.LevelUpAttr attrLvUp = attrSWA.getLevelUpAttr(attrSWA.enabledLevel);

						if(useLocalInput && attrLvUp == null) {
							attrLvUp = attrSWA.getLevelUpAttr(1);
						}
						
						if(attrLvUp != null) {

							RobotSelection.GunAttrProperty gunProperty = attrSWA.gunProperty;
							// Power and cooldown values come from the part's current level before
							// the weapon is spawned with them.
							gunProperty.power = attrLvUp.power;
							gunProperty.coolDownInc = attrLvUp.weaponCdInc;
							gunProperty.coolDownUsage = attrLvUp.weaponCdUsage;

							LoadSubWeaponA(attrSWA.subWeapon, gunProperty);
							
						}
						
					}
					
				}
			}

			int swbi = -1;
			
			if(useLocalInput && subWeaponBId != -1) {
				
				swbi = subWeaponBId;
				
			} else {
				
				swbi = robotScript.GetSubWeaponBId();
			}
			
			if(slotNum >= 2) {
			
				if(swbi >= 0) {
					
					RobotSelection.AttrSubWeaponB attrSWB = robotScript.GetAttrSubWeaponB(swbi);
					
					if(attrSWB != null) {
						
						RobotSelection.LevelUpAttr attrLvUp = attrSWB.getLevelUpAttr(attrSWB.enabledLevel);
						
						if(useLocalInput && attrLvUp == null) {
							attrLvUp = attrSWB.getLevelUpAttr(1);
						}
						
						if(attrLvUp != null) {

							RobotSelection.GunAttrProperty gunProperty = attrSWB.gunProperty;
							gunProperty.power = attrLvUp.power;
							gunProperty.coolDownInc = attrLvUp.weaponCdInc;
							gunProperty.coolDownUsage = attrLvUp.weaponCdUsage;

							LoadSubWeaponB(attrSWB.subWeapon, gunProperty);
							
						}
						
					}
					
				}
			}
			
			int cori = -1;
			if(useLocalInput) {
				// In local mode coreId is used even when it is -1, and the cori check below then
				// skips the core.
				cori = coreId;
			} else {
				cori = robotScript.GetCoreId();
			}
			
			if(slotNum >= 3) {
			
				if(cori >= 0) {
					
					RobotSelection.AttrCore attrCore = robotScript.GetAttrCore(cori);
					
					if(attrCore != null) {
						
						RobotSelection.LevelUpAttr attrLvUp = attrCore.getLevelUpAttr(attrCore.enabledLevel);
						
						if(useLocalInput && attrLvUp == null) {
							attrLvUp = attrCore.getLevelUpAttr(1);
						}
						
						if(attrLvUp != null) {
							
							if(curPlayerScript != null)
							{
								curPlayerScript.AddSpeed( attrLvUp.speed );
								curPlayerScript.AddPower( attrLvUp.power );
								curPlayerScript.AddArmor( attrLvUp.armor );
							}
							
						}
						
					}
					
				}
				
			}
			
			// Runs again after every part is attached, so shoulder guns loaded after
			// updateMainWeapon's own call also reach their shooters.
			LoadShooting();
			
			if(robotScript.GetAutoAim()) {
				
				LoadAutoAim();
			}
			
		}
		
		// The score is static, so it is zeroed here and on the HUD before play starts.
		Player.score = 0;
		
		if(displayScore) {
			
			DisplayNumbers displayNumbersScript = displayScore.GetComponent("DisplayNumbers") as DisplayNumbers;
			
			if(displayNumbersScript) {
				displayNumbersScript.UpdateNumber(Player.score);
			}
		}
		
		GameObject obj2a = GameObject.FindGameObjectWithTag("PlayerScores");
		
		if(obj2a) {
			
			playerScoresScript = obj2a.GetComponent("PlayerScores") as PlayerScores;
			playerScoresScript.UpdateScore();
		}
		
		GameObject loadingObj = GameObject.Find("LoadingTitle");
		// Fixed at two entries, filled below when the matching scene objects exist.
		loadingScript = new Loading[2];
		if(loadingObj) {
			
			loadingScript[0] = loadingObj.GetComponent("Loading") as Loading;
		}
		GameObject loadingObjBg = GameObject.Find("LoadingBg");
		if(loadingObjBg) {
			
			loadingScript[1] = loadingObjBg.GetComponent("Loading") as Loading;
		}
		
		GameObject obj5 = GameObject.Find("ButtonUseShoulderGun");
		if(obj5 != null)
		{

			GUITextureButton btnScript = obj5.GetComponent<GUITextureButton>();
			if(btnScript != null)
				btnScript.buttonEventHandler += inGameUseShoulderGun;
		}
		
		if(!useLocalInput) {
			// The intro shows the saved stage number for this map.
			stage = ironSlaysMainScript.getMapSavedStage(mapType);
		}
		
		if(battleStartSceneStage != null) {
			battleStartSceneStage.UpdateNumber(stage);
		}

		GameObject comobHitted = GameObject.Find("ComboHitCount");
		if(comobHitted != null) {
			mobComboHittedCountScript = comobHitted.GetComponent<TextureNum>();
		}
		GameObject killMobCount = GameObject.Find("KillMobCount");
		if(killMobCount != null) {
			mobKillCountScript = killMobCount.GetComponent<TextureNum>();
			mobKillCountScript.setValue(0);
		}
		GameObject totalMobCount = GameObject.Find("TotalMobCount");
		if(totalMobCount != null) {
			mobTotalCountScript = totalMobCount.GetComponent<TextureNum>();
			mobTotalCountScript.setValue(0);
		}

		GameObject energyCount = GameObject.Find("EnergyCount");
		if(energyCount != null) {
			energyCountScript = energyCount.GetComponent<TextureNum>();
			// Shows the energy amount currently held by IronSlaysMain.
			energyCountScript.setValue(ironSlaysMainScript.GetEnegy());
		}

		GameObject bossLableObj = GameObject.Find("BossLabel");
		if(bossLableObj != null) {
			bossLable = bossLableObj.GetComponent<BossLabel>();
		}
	}
	
	void OnDestroy ()
	{
		// Clears the static score when this object goes away, so leftover score does not carry
		// into the next stage.
		Player.score = 0;
	}
	
	/// <summary>
	/// Runs the intro while Loading, then every frame keeps the kill counter and the Yes/No buttons
	/// in step with the static state.
	/// </summary>
	void Update ()
	{
		if(stageState == StageState.Loading) {
			
			// Passes from the first frame after Awake, since stageTime holds the time Awake ran.
			if(Time.time > stageTime) {
				
				if(battleStartScene.Length > 0) {
					
					foreach(GUITexture texture in battleStartScene) {
						texture.enabled = true;
					}
				}
			}
			
			// Example: Awake at t=10 shows the intro from about t=10, and after t=13 hides it,
			// shows the joysticks and switches to Start.
			if(Time.time > stageTime + 3) {
				
				if(battleStartScene.Length > 0) {
					
					foreach(GUITexture texture in battleStartScene) {
						texture.enabled = false;
					}
				}
				
				if(stickTextures.Length > 0) {
					
					foreach(GUITexture stickTexture in stickTextures) {
						stickTexture.enabled = true;
					}
				}
				
				stageState = StageState.Start;
				stageTime = Time.time;
				if(curPlayer != null)
				{
					CameraRelativeControl CameraControl = (CameraRelativeControl)curPlayer.GetComponent("CameraRelativeControl");
					
					CameraControl.SetStageState("Start");
					CameraControl.SetHasTarget(false);
				}
			}

		}

		// The HUD is written only when the kill total has changed.
		if(mobKillCountScript.getValue() != totalMobKilledCount) {
			mobKillCountScript.setValue(totalMobKilledCount);
		}

		foreach(GameObject btn in confirmButtons) {
			// Buttons are active only during Restart or Quit, the states whose question they
			// answer.
			btn.active = isConfirming();
		}
	}
	
	public void PauseGame ()
	{
		// Scaled time stops, so Time.time stops advancing and movement based on deltaTime halts.
		Time.timeScale = 0;
	}
	
	public void ResumeGame ()
	{
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Spawns the booster at the booster bone and parents it to the spine so it follows the
	/// animation. It does nothing without a prefab or a player.
	/// </summary>
	public void LoadBooster(GameObject newBooster)
	{
		if(newBooster) {
			
			if(booster) {
				booster = null;
			}
			
			if(curPlayer) {

				Transform spine = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine");
				Transform pelvis = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Z Booster");
				
				booster = Instantiate(newBooster, pelvis.position, pelvis.rotation) as GameObject;
				
				Booster boosterScript = booster.GetComponent("Booster") as Booster;
				boosterScript.SetOwner(curPlayer);

				booster.transform.parent = spine;
			}

		}
	}
	
	public void LoadMainWeapon (GameObject newMainWeapon, RobotSelection.GunAttrProperty gunProperty)
	{
		if(newMainWeapon) {
			
			if(gun) {
				gun = null;
			}
			
			if(curPlayer) {
				
				// Right hand bone for the spawn position; GunTip01 under it gives the spawn
				// rotation.
				Transform hand = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand");
				Transform tip = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/GunTip01");
				
				gun = Instantiate(newMainWeapon, hand.position, tip.rotation) as GameObject;
				gun.transform.parent = hand;

				Transform fireTrans = gun.transform.FindChild("Fire");
				// The muzzle flash child, if it has a renderer, starts hidden.
				if(fireTrans && fireTrans.gameObject.renderer)
					fireTrans.gameObject.renderer.enabled = false;
			}
			
			Gun gunScript = gun.GetComponent("Gun") as Gun;
			if(gunScript != null)
				gunScript.SetGunAttrProperty(gunProperty);
		}
	}

	/// <summary>
	/// Removes the first Gun found under the right hand. It is detached before Destroy, so it is
	/// out of the hierarchy at once even though Unity destroys objects only at the end of the
	/// frame.
	/// </summary>
	public void UnloadMainWeapon()
	{
		if(curPlayer) {
			
			Transform hand = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand");
			gun = null;

			Gun gunComponent = hand.GetComponentInChildren<Gun>();
			if(gunComponent != null) {
				gunComponent.transform.parent = null;
				Destroy(gunComponent.gameObject);
			}
		}
	}

	/// <summary>
	/// Spawns the sword on the left forearm, registers it with Player as the current sword, and
	/// sets the player as its owner.
	/// </summary>
	public void LoadSword (GameObject newSword)
	{
		if(newSword) {
			
			if(sword) {
				sword = null;
			}
			
			if(curPlayer) {
				
				Transform hand = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm");
				
				sword = Instantiate(newSword, hand.position, hand.rotation) as GameObject;
				sword.transform.parent = hand;
				
				Player curPlayerScript = curPlayer.GetComponent("Player") as Player;
				curPlayerScript.SetSword(sword);
				
				Sword swordScript = sword.GetComponent("Sword") as Sword;
				if(swordScript)
					swordScript.SetOwner(curPlayer);
			}
			
		}
	}

	/// <summary>
	/// Clears the Player's sword first, then detaches and destroys the first Sword under the left
	/// forearm.
	/// </summary>
	public void UnloadSword()
	{
		if(curPlayer) {
			
			Transform hand = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm");
			Player curPlayerScript = curPlayer.GetComponent("Player") as Player;
			sword = null;
			curPlayerScript.SetSword(null);

			Sword swordComponent = hand.GetComponentInChildren<Sword>();
			if(swordComponent != null) {
				swordComponent.transform.parent = null;
				Destroy(swordComponent.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Spawns the left shoulder gun at the ShouldergunL marker and parents it to the spine bone
	/// held in the pelvis variable. Its GunFire renderer starts hidden, and it is given the
	/// level-adjusted gun properties.
	/// </summary>
	public void LoadSubWeaponA(GameObject newSubWeaponA, RobotSelection.GunAttrProperty gunProperty)
	{
		if(newSubWeaponA) {
			
			if(shoulderGun) {
				
				shoulderGun = null;
			}
			
			if(curPlayer) {
				
				Transform pelvis = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine");
				Transform slot = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/ShouldergunL");
				
				shoulderGun = Instantiate(newSubWeaponA, slot.position, slot.rotation) as GameObject;
				shoulderGun.transform.parent = pelvis;

				Transform fireTrans = shoulderGun.transform.FindChild("GunFire");
				if(fireTrans && fireTrans.gameObject.renderer)
					fireTrans.gameObject.renderer.enabled = false;
			}
			
			Gun gunScript = shoulderGun.GetComponent("Gun") as Gun;
			if(gunScript != null)
				gunScript.SetGunAttrProperty(gunProperty);
		}
	}
	
	/// <summary>
	/// Mirrors LoadSubWeaponA for the right shoulder, using the ShouldergunR marker and the
	/// shoulderGun_R field.
	/// </summary>
	public void LoadSubWeaponB(GameObject newSubWeaponB, RobotSelection.GunAttrProperty gunProperty)
	{
		if(newSubWeaponB) {
			
			if(shoulderGun_R) {
				
				shoulderGun_R = null;
			}
			
			if(curPlayer) {
				
				Transform pelvis = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine");
				Transform slot = curPlayer.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/ShouldergunR");
				
				shoulderGun_R = Instantiate(newSubWeaponB, slot.position, slot.rotation) as GameObject;
				shoulderGun_R.transform.parent = pelvis;

				Transform fireTrans = shoulderGun_R.transform.FindChild("GunFire");
				if(fireTrans && fireTrans.gameObject.renderer)
					fireTrans.gameObject.renderer.enabled = false;
			}

			Gun gunScript = shoulderGun_R.GetComponent("Gun") as Gun;
			if(gunScript != null)
				gunScript.SetGunAttrProperty(gunProperty);
		}
	}
	
	
	/// <summary>
	/// Adds each of the four shooting components only when it is missing, so repeated calls reuse
	/// them. It then passes in the firing stick, sword stats, slots and whichever parts are loaded.
	/// </summary>
	private void LoadShooting()
	{
		
		if(curPlayer) {
			
			ShoulderGunShooting shoulderGunShootingScript = curPlayer.GetComponent<ShoulderGunShooting>();
			if(shoulderGunShootingScript == null)
				shoulderGunShootingScript = curPlayer.AddComponent<ShoulderGunShooting>();

			ShoulderGunRShooting shoulderGunRShootingScript = curPlayer.GetComponent<ShoulderGunRShooting>();
			if(shoulderGunRShootingScript == null)
				shoulderGunRShootingScript = curPlayer.AddComponent<ShoulderGunRShooting>();
			
			Wielding wieldingScript = curPlayer.GetComponent<Wielding>();
			if(wieldingScript == null)
				wieldingScript = curPlayer.AddComponent<Wielding>();
			
			Shooting shootingScript = curPlayer.GetComponent<Shooting>();
			if(shootingScript == null)
				shootingScript = curPlayer.AddComponent<Shooting>();

			Player curPlayerScript = curPlayer.GetComponent("Player") as Player;
			// Sword power and range are read from Player, so updateMainWeapon sets them before
			// calling this method.
			shootingScript.SetFiringStick(curPlayerScript.GetRStick());
			
			wieldingScript.SetPower( curPlayerScript.GetSwordPower() );
			wieldingScript.SetAttackRange( curPlayerScript.GetSwordAttackRange() );
			
			shoulderGunShootingScript.SetSlot( slot1 );
			shoulderGunRShootingScript.SetSlot( slot2 );
			
			if(gun) {
				shootingScript.ChangeGun(gun);
			}
			
			if(shoulderGun) {
				shoulderGunShootingScript.ChangeShoulderGun( shoulderGun );
			}
			
			if(shoulderGun_R) {
				shoulderGunRShootingScript.ChangeShoulderGun( shoulderGun_R );
			}
			
			if(sword) {
				wieldingScript.SetSword( sword );
			}
			
		}
	}

	/// <summary>
	/// Pause is accepted only from Start. Example: an app pause during GameOver returns early and
	/// leaves the state unchanged. Every other request is stored, and the new state's side effects
	/// follow.
	/// </summary>
	public void SetStageState(StageState newState)
	{
		// Going back to Start only resumes time when leaving Pause, Restart, Quit or PendingRevive,
		// because those are the states that stopped time.
		if(newState == StageState.Start) {
			
			if( stageState == StageState.Pause ||
			    stageState == StageState.Restart ||
			    stageState == StageState.Quit ||
			    stageState == StageState.PendingRevive ) {

				ResumeGame();
			}
			
		} else if (newState == StageState.Pause) {
			
			if(stageState != StageState.Start) {
				return;
			}
			
			PauseGame();
		}
		
		stageState = newState;
		
		if(stageState == StageState.PendingRevive) {
			
			PauseGame();
			
		}else if (stageState == StageState.GameOver) {
			
			PauseGame();
			
			bool isAutoAim = robotScript.GetAutoAim();
			
			// Score records are updated only when the score is above zero; the game-over update
			// always runs.
			if(Player.score > 0) {
				ironSlaysMainScript.UpdateScore(Player.score);
				ironSlaysMainScript.UpdateStageScore(mapType, isAutoAim, Player.score);
			}
			
			ironSlaysMainScript.UpdateGameOver();
			
		} else if(stageState == StageState.GameFinished) {
			
			PauseGame();
			
			bool isAutoAim = robotScript.GetAutoAim();
			
			if(Player.score > 0) {
				ironSlaysMainScript.UpdateScore(Player.score);
				ironSlaysMainScript.UpdateStageScore(mapType, isAutoAim, Player.score);
			}

			// When needUnlockStage holds, a finished stage is reported as game over rather than as
			// finished.
			if(needUnlockStage()) {
				ironSlaysMainScript.UpdateGameOver();
			} else {
				ironSlaysMainScript.UpdateGameFinished(mapType, true);
			}
			
		} else if (stageState == StageState.End) {
			
			// Time.timeScale is global and persists across scene loads, so it is restored before
			// leaving.
			ResumeGame();
			foreach (Loading loader in loadingScript) {
				if(loader) {
					loader.SetDisplay(true);
				}
			}
			
			IronSlaysMain.isGameOvered = true;
			
			Application.LoadLevel(0);
			
			// This object and the two shared managers are removed, so the next stage's Start
			// creates fresh ones from prefabs.
			Destroy(gameObject);//StartStage
			
			GameObject objS = GameObject.FindGameObjectWithTag("IronSlaysMain");
			if(objS) {
				Destroy(objS);
			}

			GameObject objR = GameObject.FindGameObjectWithTag("RobotSelection");
			if(objR) {
				Destroy(objR);
			}
		}
	}
	
	/// <summary>
	/// Acts only in the Restart state: saves any positive score, tells IronSlaysMain the game
	/// stopped, shows the loading screen, reloads the map's scene and resumes time.
	/// </summary>
	public void Restart()
	{
		if(stageState == StageState.Restart) {
			
			if(ironSlaysMainScript) {
				if(Player.score > 0) {
					ironSlaysMainScript.UpdateScore(Player.score);
				}
				
				ironSlaysMainScript.UpdateStopGame();
			}
			
			foreach (Loading loader in loadingScript) {
				if(loader) {
					loader.SetDisplay(true);
				}
			}
			
			DontDestroyOnLoad(robotSelection);
			
			if((int)mapType > 0 || (int)mapType < 4) {
				Application.LoadLevel((int)mapType);
			} else {
				IronSlaysMain.isGameOvered = true;
				Application.LoadLevel(0);
			}

			ResumeGame();
		}
	}
	
	/// <summary>
	/// Acts only in the Quit state: saves any positive score, shows the loading screen, loads scene
	/// 0, resumes time, and destroys this object and the shared managers.
	/// </summary>
	public void Quit()
	{
		if(stageState == StageState.Quit) {
			
			if(ironSlaysMainScript) {
				if(Player.score > 0) {
					ironSlaysMainScript.UpdateScore(Player.score);
				}
				
				ironSlaysMainScript.UpdateStopGame();
			}
			
			foreach (Loading loader in loadingScript) {
				if(loader) {
					loader.SetDisplay(true);
				}
			}
			
			Application.LoadLevel(0);
			
			ResumeGame();
			
			Destroy(gameObject);
			
			GameObject objS = GameObject.FindGameObjectWithTag("IronSlaysMain");
			if(objS) {
				Destroy(objS);
			}

			GameObject objR = GameObject.FindGameObjectWithTag("RobotSelection");
			if(objR) {
				Destroy(objR);
			}
			
		}
	}
	
	public StageState GetStageState()
	{
		return stageState;
	}
	
	/// <summary>
	/// Records the kill for this map, then adds the score up to IronSlaysMain.MAX_MONEY. Example:
	/// score 990 plus 20 against a cap of 1000 gives 1000.
	/// </summary>
	public void UpdateKill(RobotSelection.AchMethodType methodType, RobotSelection.AchTargetType targetType, int score)
	{
		if(ironSlaysMainScript) {
			ironSlaysMainScript.UpdateKillRecord(mapType, methodType, targetType);
		}

		if(Player.score + score > IronSlaysMain.MAX_MONEY) {
			Player.score = IronSlaysMain.MAX_MONEY;
		} else {
			Player.score = Player.score + score;
		}
		
		
		if(displayScore) {
			
			DisplayNumbers displayNumbersScript = displayScore.GetComponent("DisplayNumbers") as DisplayNumbers;
			
			if(displayNumbersScript) {
				displayNumbersScript.UpdateNumber(Player.score);
			}
		}
	}
	
	/// <summary>
	/// Adds an AutoAim component and switches the camera to auto aim with no target yet; Start
	/// calls it once, after the shooting components exist.
	/// </summary>
	private void LoadAutoAim()
	{
		
		if(curPlayer) {

			curPlayer.AddComponent<AutoAim>();

			CameraRelativeControl CameraControl = (CameraRelativeControl)curPlayer.GetComponent("CameraRelativeControl");
			CameraControl.SetAutoAim(true);
			CameraControl.SetHasTarget(false);
		}
	}
	
	//Static Functions=================================================
	
	public static bool CanSpawnMob()
	{
		// Example: maxCount 5 with 5 mobs alive gives false; at 4 alive it gives true.
		if(maxCount > mobCount) {
			return true;
		}
		
		return false;
	}
	
	public static int getCanSpawnMobCount() {
		// AddMob does not consult the limit, so this can be negative when more mobs were added
		// than maxCount allows.
		return (maxCount - mobCount);
	}
	
	public static int getCurSpawnedMobCount() {
		return mobCount;
	}
	
	public static int getTotalSpawnedMobCount() {
		return totalMobSpawnedCount;
	}
	
	public static int getTotalKilledMobCount() {
		return totalMobKilledCount;
	}

	public void setStageTotalMobCount(int totalMobCount) {
		// Only updates the HUD number; it does not change maxCount.
		mobTotalCountScript.setValue(totalMobCount);
	}
	
	public static void AddMob(GameObject mob)
	{
		// Hashtable.Add throws when the key is already present, so each mob is added once before
		// RemoveMob.
		activeMobs.Add(mob, true);
		mobCount ++;
		totalMobSpawnedCount ++;
	}
	
	public static void RemoveMob(GameObject mob)
	{
		// Unknown or already removed mobs are ignored, so a repeated removal does not count twice;
		// each real removal counts as a kill.
		if (activeMobs.ContainsKey(mob))
		{
			activeMobs.Remove(mob);
			mobCount --;
			totalMobKilledCount ++; 
		}
	}
	
	public static void EffectMob(GameObject sourceChar, Vector3 pos, float range, float power)
	{
		// Compares squared distances, so no square root is taken. Example: range 3 and a mob 2
		// units away gives 4 < 9, so it is hit. Destroyed mobs fail the obj check, and power is
		// truncated to int.
		foreach(DictionaryEntry pair in activeMobs)
		{
			if((bool)pair.Value)
			{
				GameObject obj = (GameObject)pair.Key;
				if(obj && Vector3.SqrMagnitude(pos - obj.transform.position) < range * range)
				{
					Mob01 mobScript = obj.GetComponent<Mob01>();
					if(mobScript)
						mobScript.HitBy(sourceChar, (int)power, RobotSelection.AchMethodType.Gun);
				}
			}
		}
	}

	void OnEnable()
	{
		// Clears the live count whenever this component is enabled.
		mobCount = 0;
	}
	
	void OnApplicationPause(bool bPause)
	{
		// Goes through SetStageState, so a background pause takes effect only while the stage is
		// in Start.
		if( bPause ) {
			SetStageState(StageState.Pause);
		}
	}

	/// <summary>
	/// Expects curPlayer to exist. It unloads the old gun, sets the level power, loads the new gun,
	/// swaps the sword and its stats, records the id, runs LoadShooting again and updates the
	/// change-gun button texture.
	/// </summary>
	private void updateMainWeapon(int mainWeaponId) {

		Player curPlayerScript = curPlayer.GetComponent("Player") as Player;

		RobotSelection.AttrMainWeapon attrMW = robotScript.GetAttrMainWeapon(mainWeaponId);

		if(attrMW != null) {
		
			UnloadMainWeapon();
			RobotSelection.GunAttrProperty gunProperty = attrMW.gunProperty;

			RobotSelection.LevelUpAttr attrLvUp = attrMW.getLevelUpAttr(attrMW.enabledLevel);
			// Without level data the gun keeps the power already in its gunProperty.
			if(attrLvUp != null) {
				gunProperty.power = attrLvUp.power;
			}
			LoadMainWeapon(attrMW.gun, gunProperty);
			
			UnloadSword();
			RobotSelection.SwordProperty swordProperty = attrMW.getSwordProperty();
			LoadSword(swordProperty.sword);
			curPlayerScript.SetSwordAttackRange(swordProperty.attackRange);
			curPlayerScript.SetSwordPower(swordProperty.power);

			curPlayerScript.EquipChanged();

			_curMainWeaponId = mainWeaponId;

			LoadShooting();
			
			if(btnChangeGunTexture != null) {
				btnChangeGunTexture.texture = attrMW.changeGunBtnTexture;
			}

		}
	}

	/// <summary>
	/// Searches ids after the current one, then wraps to the start, skipping the current id and
	/// disabled ones. Example: with 4 weapons, only 0 and 2 enabled and current 2, it checks 3 then
	/// 0 and returns 0. With current -1 it scans from 0. It returns -1 if no other weapon is
	/// enabled.
	/// </summary>
	private int getNextMainWeaponIdCanChange(int mainWeaponId) {

		for(int index = mainWeaponId + 1; index < robotScript.attrMainWeaponArray.Length; index ++) {
			RobotSelection.AttrMainWeapon attrMW = robotScript.GetAttrMainWeapon(index);
			if(attrMW != null && attrMW.enabledLevel > 0)
				return index;
		}

		for(int index = 0; index < mainWeaponId; index ++) {
			RobotSelection.AttrMainWeapon attrMW = robotScript.GetAttrMainWeapon(index);
			if(attrMW != null && attrMW.enabledLevel > 0)
				return index;
		}

		return -1;
	}

	private void inGameChangeGun(string eventSourceName)
	{
		// Only the "changeGun" event cycles the gun; no change is made when no other enabled
		// weapon exists.
		if(eventSourceName == "changeGun") {

			int mainWeaponId = getNextMainWeaponIdCanChange(_curMainWeaponId);
			if(mainWeaponId >= 0)
				updateMainWeapon(mainWeaponId);
		}
	}

	private bool isConfirming() {
		return stageState == StageState.Restart || stageState == StageState.Quit;
	}

	private void inGameConfirm(string eventSourceName)
	{
		// Clicks outside the Restart or Quit state are ignored.
		if(!isConfirming()) {
			return;
		}
		if(eventSourceName == "Yes") {
			// Each of the two acts only in its own state.
			Restart();
			Quit();
		} else if(eventSourceName == "No") {
			// Back to Start, which resumes the time stopped by Restart or Quit.
			SetStageState(StageState.Start);
		}
	}

	private void inGameUseShoulderGun(string eventSourceName)
	{

	}

	/// <summary>
	/// Each saved list maps a part id to its level, and the levels are written into
	/// RobotSelection's part attributes. Null or empty lists are skipped.
	/// </summary>
	private void ProcessSavedList()
	{
		Dictionary<int, int> bodyList = ironSlaysMainScript.GetSavedList(IronSlaysMain.SavedType.BodyList);
		if(bodyList != null && bodyList.Count > 0) {
			foreach(KeyValuePair<int, int> item in bodyList) {
				robotScript.GetAttrBody(item.Key).SetEnabledLevel(item.Value);
			}
		}
		Dictionary<int, int> boosterList = ironSlaysMainScript.GetSavedList(IronSlaysMain.SavedType.BoosterList);
		if(boosterList != null && boosterList.Count > 0) {
			foreach(KeyValuePair<int, int> item in boosterList) {
				robotScript.GetAttrBooster(item.Key).SetEnabledLevel(item.Value);
			}
		}
		Dictionary<int, int> mainWeaponList = ironSlaysMainScript.GetSavedList(IronSlaysMain.SavedType.MainWeaponList);
		if(mainWeaponList != null && mainWeaponList.Count > 0) {
			foreach(KeyValuePair<int, int> item in mainWeaponList) {
				robotScript.GetAttrMainWeapon(item.Key).SetEnabledLevel(item.Value);
			}
		}
		Dictionary<int, int> subWeaponAList = ironSlaysMainScript.GetSavedList(IronSlaysMain.SavedType.SubWeaponAList);
		if(subWeaponAList != null && subWeaponAList.Count > 0) {
			foreach(KeyValuePair<int, int> item in subWeaponAList) {
				robotScript.GetAttrSubWeaponA(item.Key).SetEnabledLevel(item.Value);
			}
		}
		Dictionary<int, int> subWeaponBList = ironSlaysMainScript.GetSavedList(IronSlaysMain.SavedType.SubWeaponBList);
		if(subWeaponBList != null && subWeaponBList.Count > 0) {
			foreach(KeyValuePair<int, int> item in subWeaponBList) {
				robotScript.GetAttrSubWeaponB(item.Key).SetEnabledLevel(item.Value);
			}
		}
		Dictionary<int, int> coreList = ironSlaysMainScript.GetSavedList(IronSlaysMain.SavedType.CoreList);
		if(coreList != null && coreList.Count > 0) {
			foreach(KeyValuePair<int, int> item in coreList) {
				robotScript.GetAttrCore(item.Key).SetEnabledLevel(item.Value);
			}
		}

	}

	public void updateMobHitted() {
		// Each hit raises the combo, and the new count is reported so IronSlaysMain can keep the
		// map's combo record.
		mobComboHittedCount++;
		mobComboHittedCountScript.setValue(mobComboHittedCount);

		if(ironSlaysMainScript) {
			ironSlaysMainScript.UpdateComboHitRecord(mapType, mobComboHittedCount);
		}
	}

	public void updatePlayerHitted() {
		// Being hit ends the combo and clears its counter.
		mobComboHittedCount = 0;
		mobComboHittedCountScript.setValue(0);
	}

	public IronSlaysMain getIronSlaysMain() {
		return ironSlaysMainScript;
	}

	public void UpdateEnergyNumber(int energy)
	{
		energyCountScript.setValue(energy);
	}

	public void BossDisplay() {
		bossLable.show();
	}

	/// <summary>
	/// True only when an ItemMallManager exists, its pay method is UNICOM_VAC, UnlockedStage is 0,
	/// this stage is at least 2, and the Jungle map's saved stage is at least 2.
	/// </summary>
	public bool needUnlockStage() {
		ItemMallManager imm = ItemMallManager.Instance;
		if(imm != null) {
			if(	imm.androidPayMethod == ItemMallManager.AndroidPayMethod.UNICOM_VAC &&
			   ironSlaysMainScript != null &&
			   ironSlaysMainScript.UnlockedStage == 0 &&
			   stage >= 2 &&
			   ironSlaysMainScript.getMapSavedStage(RobotSelection.AchMapType.Jungle) >= 2) {
				return true;
			}
		}
		return false;
	}
}
