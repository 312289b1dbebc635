using UnityEngine;

/// <summary>
/// A mob: loses hit points when hit; with none left it is removed, scores and is destroyed.
/// </summary>
public class Mob01 : MonoBehaviour {
	
	public int hp;
	public int score;
	public RobotSelection.AchTargetType targetType;
	
	private StartStage stageScript;
	private bool dead;
	private RobotSelection.AchMethodType killMethod;
	
	void Awake() {
		stageScript = GameObject.Find("StartStage").GetComponent<StartStage>();
	}
	
	void Update() {
		// Removed here and not in HitBy, which StartStage calls while it walks the mob table.
		if(dead) {
			StartStage.RemoveMob(gameObject);
			stageScript.UpdateKill(killMethod, targetType, score);
			Destroy(gameObject);
		}
	}
	
	public void HitBy(GameObject source, int power, RobotSelection.AchMethodType method) {
		if(dead) {
			return;
		}
		hp -= power;
		stageScript.updateMobHitted();
		if(hp <= 0) {
			dead = true;
			killMethod = method;
		}
	}
}
