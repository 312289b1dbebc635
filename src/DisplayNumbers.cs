using UnityEngine;

/// <summary>
/// Shows a number as digit textures in its child GUITextures, most significant digit first,
/// right-aligned; leading unused children get no texture.
/// </summary>
public class DisplayNumbers : MonoBehaviour {
	
	// Textures for the digits 0 to 9.
	public Texture[] numbers;
	
	public void UpdateNumber(int number) {
		string digits = number.ToString();
		int count = transform.GetChildCount();
		for(int i = 0; i < count; i++) {
			int d = i - (count - digits.Length);
			transform.GetChild(i).GetComponent<GUITexture>().texture = d >= 0 ? numbers[digits[d] - '0'] : null;
		}
	}
}
