/*
 * Keeps this light label visible exactly while the factory is in ChooseMap state, checking every
 * frame. A StartFactory object must exist when Start runs.
 */
using UnityEngine;

public class MapSlotLight : CustomLabel {

    StartFactory factoryScript;

    void Start() {
        GameObject factory = GameObject.Find("StartFactory");
        factoryScript = factory.GetComponent("StartFactory") as StartFactory;
    }
    
    void Update() {
        if (factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseMap) {
            LabelEnabled(true);
        }
        else {
            LabelEnabled(false);
        }
    }
}
