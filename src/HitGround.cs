/*
 * Trigger that records in the static curTerrain, shared by all instances, which terrain was last
 * entered, judged by the collider's tag. It also spawns that collider's foot effect at this
 * object's position and rotation.
 */
using UnityEngine;

public class HitGround : MonoBehaviour {
	
	public enum TerrainType {
		Undefined = -1,
		Ground 	  =  0,
		Sea    	  =  1,
		Air		  =  2
	};
	
	public static TerrainType curTerrain;
	
	private GameObject player;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		
		// Any other tag gives Undefined, so entering an untagged collider also overwrites
		// curTerrain.
		TerrainType terrain = TerrainType.Undefined;
		
		if(other.tag == "TerrainGround") {
			terrain = TerrainType.Ground;
		}
		else if(other.tag == "TerrainSea") {
			terrain = TerrainType.Sea;
		}
		else if(other.tag == "TerrainAir") {
			terrain = TerrainType.Air;
		}
		
		ShowFootEffect(other);
		
		if(terrain != curTerrain) {
			
			curTerrain = terrain;
		}
		
	}
	
	// Display foot effect
	private void ShowFootEffect(Collider terrain){
		// Colliders without a FootEffect, or with no effect assigned, spawn nothing.
		FootEffect footEffect = terrain.GetComponent("FootEffect") as FootEffect;
		if(footEffect)
		{
			GameObject effect = footEffect.GetEffect();
			if(effect){
				Spawner.Spawn(effect, transform.position, transform.rotation);
			}
		}
	}
}
