using UnityEngine;

/// <summary>
/// A DisplayNumbers that keeps the value it shows.
/// </summary>
public class TextureNum : DisplayNumbers {
	
	private int value;
	
	public void setValue(int newValue) {
		value = newValue;
		UpdateNumber(value);
	}
	
	public int getValue() {
		return value;
	}
}
