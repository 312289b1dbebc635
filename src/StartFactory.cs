using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menu's controller: its screens, the open part category, the part buying and the mall's
/// grants.
/// </summary>
public class StartFactory : MonoBehaviour
{
	public enum FactoryState {
		Undefined,
		Open,
		Start,
		Achievement,
		ChooseRobot,
		ChooseMap,
		ChooseAutoAim,
		EnterGameLevel
	}
	// Idle and Default both mean that no part category is open.
	public enum ChooseRobotState {
		Idle = 0,
		Default = 0,
		Body,
		Booster,
		MainWeapon,
		SubWeaponA,
		SubWeaponB,
		Core
	}
	public enum ChooseMapType {
		NoChoice = 0,
		Factory = 1,
		Jungle = 2
	}
	
	//prefab parameters
	public GameObject robotSelection;
	public GameObject ironSlaysMain;
	
	public ChooseMapType mapType = ChooseMapType.NoChoice;
	// A slot's index in this array is the id of the part it selects.
	public SelectionSlot[] selectionSlots;
	
	//members
	private FactoryState factoryState = FactoryState.Undefined;
	private ChooseRobotState chooseRobotState = ChooseRobotState.Default;
	private int curSelectionId = -1;
	private int touchSlot = -1;
	private RobotSelection robotScript;
	private IronSlaysMain ironSlaysMainScript;
	
	void Start() {
		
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
		
		// Saved part levels, as StartStage.ProcessSavedList applies them.
		for(ChooseRobotState s = ChooseRobotState.Body; s <= ChooseRobotState.Core; s++) {
			foreach(KeyValuePair<int, int> item in ironSlaysMainScript.GetSavedList(ToSavedType(s))) {
				GetPart(s, item.Key).SetEnabledLevel(item.Value);
			}
		}
		
		EquipPane.onBtnEvent += OnEquipBtn;
		ItemMallManager.Instance.purchasedEvent = OnPurchased;
		
		// Back from a finished game the menu opens on the robot choice.
		factoryState = IronSlaysMain.isGameOvered ? FactoryState.ChooseRobot : FactoryState.Open;
		IronSlaysMain.isGameOvered = false;
	}
	
	void OnDestroy() {
		EquipPane.onBtnEvent -= OnEquipBtn;
	}
	
	void Update() {
		
		if(factoryState == FactoryState.Start) {
			SetFactoryState(FactoryState.ChooseRobot);
		}
		else if(factoryState == FactoryState.ChooseRobot && chooseRobotState > ChooseRobotState.Default
			&& !EquipPane.Instance.IsDisplay && !ItemmallBuyPane.Instance.IsDisplay) {
			
			// A tap selects a part when it began and ended on the same button slot.
			for(int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				int hit = -1;
				for(int id = 0; id < selectionSlots.Length; id++) {
					if(selectionSlots[id].GetSelectionType() == SelectionSlot.SelectionType.Button
						&& selectionSlots[id].guiTexture.HitTest(touch.position, Camera.main)) {
						hit = id;
					}
				}
				if(touch.phase == TouchPhase.Began) {
					touchSlot = hit;
				}
				else if(touch.phase == TouchPhase.Ended) {
					if(hit >= 0 && hit == touchSlot) {
						SelectPart(hit);
					}
					touchSlot = -1;
				}
			}
		}
	}
	
	public FactoryState GetFactoryState() {
		return factoryState;
	}
	
	public void SetFactoryState(FactoryState state) {
		
		factoryState = state;
		
		if(state == FactoryState.ChooseMap && !CanLoadGameLevel()) {
			ItemmallBuyPane.Instance.buyMoneyOrEnergy(false, true);
		}
		else if(state == FactoryState.EnterGameLevel) {
			ironSlaysMainScript.UpdateEnegy(-1);
			Application.LoadLevel(mapType == ChooseMapType.NoChoice ? (int)RobotSelection.AchMapType.Factory : (int)mapType);
		}
	}
	
	public ChooseRobotState GetChooseRobotState() {
		return chooseRobotState;
	}
	
	public void SetChooseRobotState(ChooseRobotState state) {
		
		chooseRobotState = state;
		
		// Opening a category selects the part already chosen there.
		if(state > ChooseRobotState.Default) {
			curSelectionId = GetChosenId();
		}
	}
	
	public ChooseMapType GetMapType() {
		return mapType;
	}
	
	// The chosen booster's slots at its level.
	public int GetSlotCount() {
		RobotSelection.AttrBooster booster = robotScript.GetAttrBooster(robotScript.GetBoosterId());
		RobotSelection.LevelUpAttr attr = booster != null ? booster.getLevelUpAttr(booster.enabledLevel) : null;
		return attr != null ? attr.slot : 0;
	}
	
	public int GetCurSelectionId() {
		return curSelectionId;
	}
	
	// Whether part id of the open category is unlocked.
	public bool IsEnabled(int id) {
		RobotSelection.AttrPart part = GetPart(chooseRobotState, id);
		return part != null && part.enabledLevel > 0;
	}
	
	public bool CanLoadGameLevel() {
		return ironSlaysMainScript.GetEnegy() > 0;
	}
	
	public void requestPurchase(string sku) {
		ItemMallManager.Instance.MsgRequestPurchase(sku);
	}
	
	// An unlocked part asks to be equipped; a locked one is bought at its level-1 price.
	private void SelectPart(int id) {
		
		RobotSelection.AttrPart part = GetPart(chooseRobotState, id);
		if(part == null) {
			return;	// an empty slot of this category
		}
		
		curSelectionId = id;
		
		if(part.enabledLevel > 0) {
			EquipPane.Instance.popupEquipTips(chooseRobotState == ChooseRobotState.Body ? EquipPane.Mode.EQUIP_ROBOT : EquipPane.Mode.EQUIP_OTHER);
			return;
		}
		
		int price = part.getLevelUpAttr(1).price;
		if(IronSlaysMain.money >= price) {
			ironSlaysMainScript.UpdateSavedList(ToSavedType(chooseRobotState), id, 1, price);
			part.SetEnabledLevel(1);
		}
		else {
			ItemmallBuyPane.Instance.buyMoneyOrEnergy(true, false);
		}
	}
	
	void OnEquipBtn(string param) {
		
		if(param == "Yes") {
			switch(chooseRobotState) {
			case ChooseRobotState.Body:			robotScript.bodyId = curSelectionId; break;
			case ChooseRobotState.Booster:		robotScript.boosterId = curSelectionId; break;
			case ChooseRobotState.MainWeapon:	robotScript.mainWeaponId = curSelectionId; break;
			case ChooseRobotState.SubWeaponA:	robotScript.subWeaponAId = curSelectionId; break;
			case ChooseRobotState.SubWeaponB:	robotScript.subWeaponBId = curSelectionId; break;
			case ChooseRobotState.Core:			robotScript.coreId = curSelectionId; break;
			}
		}
		SetChooseRobotState(ChooseRobotState.Default);
	}
	
	void OnPurchased(string productId) {
		
		switch((ItemMallManager.ItemName)System.Array.IndexOf(ItemMallManager.skus, productId)) {
		case ItemMallManager.ItemName.MONEY_150000:
			// The first sku is energy under CM and the stage unlock under UNICOM_VAC.
			if(ItemMallManager.Instance.androidPayMethod == ItemMallManager.AndroidPayMethod.CM) {
				ironSlaysMainScript.UpdateEnegy(10);
			}
			else if(ItemMallManager.Instance.androidPayMethod == ItemMallManager.AndroidPayMethod.UNICOM_VAC) {
				ironSlaysMainScript.UnlockedStage = 1;
			}
			else {
				ironSlaysMainScript.UpdateScore(150000);
			}
			break;
		case ItemMallManager.ItemName.ENERGY_15:
			ironSlaysMainScript.UpdateEnegy(15);
			break;
		case ItemMallManager.ItemName.MONEY_ENERGY:
			ironSlaysMainScript.UpdateScore(150000);
			ironSlaysMainScript.UpdateEnegy(15);
			break;
		default:
			return;
		}
		ironSlaysMainScript.UpdateItemmallCount();
	}
	
	private RobotSelection.AttrPart GetPart(ChooseRobotState state, int id) {
		switch(state) {
		case ChooseRobotState.Body:			return robotScript.GetAttrBody(id);
		case ChooseRobotState.Booster:		return robotScript.GetAttrBooster(id);
		case ChooseRobotState.MainWeapon:	return robotScript.GetAttrMainWeapon(id);
		case ChooseRobotState.SubWeaponA:	return robotScript.GetAttrSubWeaponA(id);
		case ChooseRobotState.SubWeaponB:	return robotScript.GetAttrSubWeaponB(id);
		case ChooseRobotState.Core:			return robotScript.GetAttrCore(id);
		}
		return null;
	}
	
	private int GetChosenId() {
		switch(chooseRobotState) {
		case ChooseRobotState.Body:			return robotScript.GetBodyId();
		case ChooseRobotState.Booster:		return robotScript.GetBoosterId();
		case ChooseRobotState.MainWeapon:	return robotScript.GetMainWeaponId();
		case ChooseRobotState.SubWeaponA:	return robotScript.GetSubWeaponAId();
		case ChooseRobotState.SubWeaponB:	return robotScript.GetSubWeaponBId();
		case ChooseRobotState.Core:			return robotScript.GetCoreId();
		}
		return -1;
	}
	
	// Body ... Core line up with BodyList ... CoreList.
	private static IronSlaysMain.SavedType ToSavedType(ChooseRobotState state) {
		return (IronSlaysMain.SavedType)(state - 1);
	}
}
