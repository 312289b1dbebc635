using UnityEngine;

public class Spawner : MonoBehaviour {
	
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation) {
		return Instantiate(prefab, position, rotation) as GameObject;
	}
}
