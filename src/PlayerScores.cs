using UnityEngine;

/// <summary>
/// 本关得分显示
/// </summary>
public class PlayerScores : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		UpdateScore();
	}
	
	/// <summary>
	/// Does nothing, so the call in Start has no effect.
	/// </summary>
	public void UpdateScore() {
	}
}
