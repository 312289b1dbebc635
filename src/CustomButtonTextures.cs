/*
 * Swaps a GUITexture button between its normal and pressed textures as the engine reports the
 * pointer over it or leaving it. It also shows or hides the button and plays its AudioSource's
 * clip.
 */
using UnityEngine;

/// <summary>
/// A button's two looks: textures[0] normal, textures[1] pressed.
/// </summary>
public class CustomButtonTextures : MonoBehaviour {
	
	public Texture[] textures;
	
	public void Touched(bool value)
	{
		if ( value ) {
			// With fewer than two textures, or a missing one, the current texture stays unchanged.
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
	
	public virtual void OnMouseOver() {
		Touched(true);
	}
	
	public virtual void OnMouseExit() {
		Touched(false);
	}
}
