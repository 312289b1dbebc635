/*
 * Shows a connecting-line image only on the ChooseMap screen and swaps its texture to match the
 * chosen map type.
 */
using UnityEngine;

public class MapLine : CustomLabel {

    public Texture[] lineTextures;
    public Vector2 linePos;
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

    /// <summary>
    /// The enum value indexes lineTextures directly, so the array order must match the enum order.
    /// The inset hangs the texture below linePos: with linePos (10, 20) and a 64x32 texture the
    /// rect is (10, -52, 64, 32), whose top edge sits at -20. The new inset is stored as the
    /// default before Resize, so later resizing starts from it.
    /// </summary>
    public void SetEarthTexture(StartFactory.ChooseMapType type) {
         int index = (int)type;
         guiTexture.texture = lineTextures[index];
        Rect pixelInset = new Rect(linePos.x, -(linePos.y+lineTextures[index].height), lineTextures[index].width, lineTextures[index].height);
        guiTexture.pixelInset = pixelInset;
        CustomGUITexture scriptCGT = GetComponent("CustomGUITexture") as CustomGUITexture;
        scriptCGT.SetDefaultInset(pixelInset);
        scriptCGT.Resize();
    }
}
