/*
 * Fits the texture into the screen, keeping its aspect ratio, and centres it horizontally. For
 * example, a 1024x768 image on a 1280x720 screen gets height 720, width 960 and x 160. The y
 * offset h-h is always zero.
 */
using UnityEngine;

public class MyGUITexture : MonoBehaviour {

	GUITexture myGUITexture;
	
	void Awake()
	{
		myGUITexture = gameObject.GetComponent("GUITexture") as GUITexture;
	}
	
	void Start ()
	{
		int height = guiTexture.texture.height;
		int width = guiTexture.texture.width;
		int screenHeight = Screen.height;
		int screenWidth = Screen.width;
		float screenRatio = (float)screenWidth / screenHeight;
		float imgRatio = (float)width / height;
		float h, w;
		if(imgRatio <= screenRatio)
		{
			h = screenHeight;
			w = screenHeight * imgRatio;
		}
		else
		{
			w = screenWidth;
			h = w / imgRatio;
		}
		float startX = screenWidth / 2 - w / 2;
		myGUITexture.pixelInset = new Rect(startX, h-h, w, h);
	}
	
	
}
