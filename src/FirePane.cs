using UnityEngine;

public class FirePane : MonoBehaviour {
	
	// simple solution, only two textures on scene
	// textures[0] normal
	// textures[1] pressed
	
	public Texture[] textures;
	
	/// <summary>
	/// Does nothing unless at least two textures exist and the slot for the requested state is
	/// non-null.
	/// </summary>
	public void Pressed(bool pressed) {
		if(pressed){
			if(textures.Length >= 2 && textures[1] != null) {
				guiTexture.texture = textures[1];
			}
		}
		else {
			if(textures.Length >= 2 && textures[0] != null) {
				guiTexture.texture = textures[0];
			}
		}
	}

}
