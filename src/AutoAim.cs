using UnityEngine;

/// <summary>
/// Marks a robot that aims by itself; StartStage adds it when auto aim is chosen.
/// </summary>
public class AutoAim : MonoBehaviour {
}
