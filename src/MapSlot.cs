/*
 * A map-slot label that is visible only during ChooseMap and can be shrunk once when it loads.
 */
using UnityEngine;

public class MapSlot : CustomLabel {

    public float resizePercent;
    StartFactory factoryScript;

	void Awake ()
	{
		Rect inset = guiTexture.pixelInset;
        if (resizePercent > 0f)
        {
			// Scales width and height by resizePercent while keeping the top edge fixed. For
			// example, inset (0, 0, 100, 40) at 50 becomes (0, 20, 50, 20), and its top is still
			// at 40. A value of zero or below leaves the inset unchanged.
			guiTexture.pixelInset = new Rect(inset.x, inset.y + inset.height - inset.height * resizePercent/100, inset.width * resizePercent/100, inset.height * resizePercent / 100 );
        }
	}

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
