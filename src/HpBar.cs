/*
 * Texture list that each HpCell child fetches from its parent in Awake.
 */
using UnityEngine;

public class HpBar : MonoBehaviour {
	
	public Texture[] textures;
	
	public Texture[] GetTexture() {
		return textures;
	}
	
}
