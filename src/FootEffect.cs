using UnityEngine;

public class FootEffect : MonoBehaviour {
	
	public GameObject effect;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// May return null; HitGround spawns nothing in that case.
	/// </summary>
	public GameObject GetEffect(){
		return effect;
	}
}
