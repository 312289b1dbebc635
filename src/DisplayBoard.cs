/*
 * Shows an icon and description texture pair, then destroys its own GameObject once TimeToDisplay
 * seconds have passed since Start.
 */
using UnityEngine;

public class DisplayBoard : MonoBehaviour {
	
	public float TimeToDisplay;
	
	public GUITexture icon;
	public GUITexture desc;
	
	private float startTime;

	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// With startTime 5 and TimeToDisplay 3, the object is destroyed on the first frame where
		// Time.time is past 8.
		if(startTime + TimeToDisplay < Time.time){
			Destroy(gameObject);
		}
	}
	
	public void SetAchItem(Texture iconTexture, Texture descTexture){
		// Either target may be unassigned; a missing one is skipped.
		if(icon){
			icon.texture = iconTexture;
		}
		if(desc){
			desc.texture = descTexture;
		}
	}
}
