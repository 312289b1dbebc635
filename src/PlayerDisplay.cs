/*
 * Turns a player object into a static display model by stopping its animation and removing its
 * behaviours and its character controller.
 */
using UnityEngine;

public class PlayerDisplay : MonoBehaviour {
	
	void Awake ()
	{
	}

	void Start ()
	{		
	}
	
	void Update ()
	{
	}
	
	public void DisablePlayerScript(GameObject curPlayer) {
		Animation anim = curPlayer.GetComponent<Animation>();
		// The Animation component is only disabled, not removed.
		anim.enabled = false;
		Component[] scripts = curPlayer.GetComponents<MonoBehaviour>();
		foreach (Component mb in scripts) {
			// Destroy takes effect at the end of the frame, so these components still exist for
			// the rest of it.
			Destroy(mb);
		}		
		Destroy(curPlayer.GetComponent("ThirdPersonController"));	
		Destroy(curPlayer.GetComponent<CharacterController>());
	}
}
