// Stand-in for iTween, the third-party tween script: MoveTo moves the object's position to the target
// x or y over "time" seconds as frames pass (linearly; the ease type is not applied), Stop ends that at once.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none }
	public enum EaseType { easeInOutBack }

	private Vector3 from;
	private Vector3 to;
	private float time;
	private float elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = tween.from;
		if (args.ContainsKey("x")) tween.to.x = (float)args["x"];
		if (args.ContainsKey("y")) tween.to.y = (float)args["y"];
		tween.time = args.ContainsKey("time") ? (float)args["time"] : 1f;
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	void Update() {
		elapsed += Time.deltaTime;
		float k = time > 0 && elapsed < time ? elapsed / time : 1f;
		transform.position = from + (to - from) * k;
		if (k >= 1f) {
			Destroy(this);
		}
	}
}
