/*
 * Shows or hides every child GUITexture each frame, depending on the factory screen and on which
 * of three flags is set. The flags select a cost readout, a robot-screen label or a map-screen
 * label.
 */
using UnityEngine;

public class Money : MonoBehaviour {

    public bool isCost;
    public bool chooseRobotState;
    public bool chooseMapState;
    StartFactory factoryScript;
    GUITexture[] childGUITextures;

	void Awake ()
	{
	}

    void Start() {
        GameObject factory = GameObject.Find("StartFactory");
        factoryScript = factory.GetComponent("StartFactory") as StartFactory;
        childGUITextures = transform.GetComponentsInChildren<GUITexture>();
    }
    
    void Update() {
        // isCost is checked first, so when it is set the other two flags have no effect. The cost
        // shows only in ChooseRobot, past the Default sub-state, while the current selection is
        // not yet enabled.
        if (isCost) {
            if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot 
                && factoryScript.GetChooseRobotState() > StartFactory.ChooseRobotState.Default
                && !factoryScript.IsEnabled(factoryScript.GetCurSelectionId())) {
                LabelEnabled(true);
            }
            else {
                LabelEnabled(false);
            }		
        }
        else if (chooseRobotState && factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot) {
            LabelEnabled(true);
        }
        else if (chooseMapState && factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseMap) {
            LabelEnabled(true);
        }
        else {
            LabelEnabled(false);
        }		
    }

	/// <summary>
	/// Each object is compared before assigning, so objects already in the wanted state are left
	/// alone. The array is filled once in Start, so children added later are never toggled.
	/// </summary>
	public void LabelEnabled(bool enabled) {
		foreach(GUITexture go in childGUITextures) {				
			if (go.gameObject.active != enabled) {
				go.gameObject.active = enabled;
			}
		}
	}

}
