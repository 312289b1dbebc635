/*
 * Shows a selection slot that is enabled only while the StartFactory object is choosing a robot
 * past that state's first step, and that resizes to fit new title textures.
 */
using UnityEngine;



public class SelectionSlot : CustomButtonTextures {
	
	
	
	
	public enum SelectionType
	{
		Button,
		SelectLabel,
		SubTitle,
		SpecTitle,
		SpecIcon
	}
	
	
	public SelectionType selectionType;
	
	
	
	private StartFactory factoryScript;
	
	void Start () 
	{
		GameObject factory = GameObject.Find("StartFactory");
		factoryScript = factory.GetComponent("StartFactory") as StartFactory;	
	}
	
	
	
	void Update () 
	{
		
		// Casting to int makes any choose-robot state after the enum's first value count.
		if(factoryScript.GetFactoryState() == StartFactory.FactoryState.ChooseRobot && (int)factoryScript.GetChooseRobotState() > 0)
			ButtonEnabled(true);
		else
			ButtonEnabled(false);
		
	}
	
	
	public void SetSubTitleTexture(Texture texture)
	{
		if( selectionType == SelectionType.SubTitle || selectionType == SelectionType.SpecTitle)
		{
			if(texture)
			{
				guiTexture.texture = texture;
				// Half the width change, e.g. 200 to 120 gives 40, taken off the x position.
				float shift = (transform.localScale.x - texture.width)/2f;
				transform.localScale = new Vector3(texture.width, texture.height, transform.localScale.z);
				transform.localPosition -= new Vector3 (shift,0,0);
				
			}
			else
			{
				// With no texture, the slot shows an empty one and keeps its size.
				guiTexture.texture = new Texture2D(0,0);
			}
			
		}
	
	}
	
	
	public SelectionType GetSelectionType()
	{
		return selectionType;
	}
}
