/*
 * Base for texture buttons. Subclasses supply the touch handling and the action, while the base
 * shows textures[1] when touched and textures[0] otherwise, toggles visibility and plays the
 * attached audio clip. Buttons start hidden.
 */
using UnityEngine;

public abstract class MyGUIButton : MonoBehaviour 
{        
	public Texture[] textures;
	
	protected bool touchBegan;
	
	private StartFactory factoryScript;
    public StartFactory FactoryScript
    {
		get { return factoryScript; }
		set { factoryScript = value; }
	}
	
	private void Awake()
	{
		guiTexture.enabled = false;
		touchBegan = false;
		Touched(false);
	}
		
	public abstract void DetectTouch();
	
	public abstract void PerformAction();
	
	public void Touched(bool value)
	{
		if ( value ) {
			// With fewer than two textures the image never changes.
			if ( textures.Length >= 2 && textures[1] != null && guiTexture.texture != textures[1] ) {
				guiTexture.texture = textures[1];	
			}
		} else {
			if ( textures.Length >= 2 && textures[0] != null && guiTexture.texture != textures[0] ) {
				guiTexture.texture = textures[0];
			}
		}
	}
	
	public void ButtonEnabled(bool enabled)
	{
		this.gameObject.guiTexture.enabled = enabled;
	}
	
	public void PlaySound()
	{
		if ( this.audio && this.audio.clip ) {
			this.audio.Play();	
		}
	}
}
