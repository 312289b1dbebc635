/*
 * Picks one of the parent HpBar's textures from Player.lives: the first index whose positive
 * threshold is at or below the current lives wins.
 */
using UnityEngine;

public class HpCell : MonoBehaviour {

	public int[] thresholds;
	
	private Texture[] textures;
	
	// Use this for initialization
	void Awake () {
	
		HpBar hpCellBar = transform.parent.gameObject.GetComponent<HpBar>();
		if(hpCellBar){
			textures = hpCellBar.GetTexture();
		}
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// Update HpCell's Color
	public void UpdateHpCellColor() {

		bool display = false;
		
		int curHp = Player.lives;
		
		// Matching runs only when both arrays have the same length.
		if(thresholds.Length == textures.Length){
			for(int i = 0; i < thresholds.Length; i++){
				// e.g. thresholds {5, 3, 1} with lives 4: index 0 fails and index 1 passes, so
				// textures[1] is used.
				if(curHp >= thresholds[i] && thresholds[i] > 0) {
					display = true;
					guiTexture.texture = textures[i];
					break;
				}
			}
		}
		
		// If nothing matched, the last texture is used.
		if(!display && textures.Length >= thresholds.Length){
			guiTexture.texture = textures[thresholds.Length-1];
		}
	}
}
