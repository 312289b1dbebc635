/*
 * Caches its direct children in Awake and mirrors its own enabled state onto them, so enabling or
 * disabling this component shows or hides the whole set.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {
	
	private GameObject[] childs;

	// Use this for initialization
	void Awake () {
		childs = new GameObject[this.transform.GetChildCount()];
		for(int i = 0; i < this.transform.GetChildCount(); i++){
			childs[i] = this.transform.GetChild(i).gameObject;
		}
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnEnable(){
		foreach(GameObject child in childs){
			if(child){
				child.active = true;
			}
		}
	}
	
	void OnDisable(){
		foreach(GameObject child in childs){
			if(child){
				child.active = false;
			}
		}
		// Also moves the object back to the origin with no rotation, so the next enable starts
		// from there.
		this.transform.position = new Vector3(0,0,0);
		this.transform.rotation = Quaternion.identity;
	}
	
}
