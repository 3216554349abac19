using UnityEngine;

public class Utils {

	// Scales a length from the reference layout of 960 x 640 to the screen.
	public static float getX(float x) {
		return x * Screen.width / 960f;
	}

	public static float getY(float y) {
		return y * Screen.height / 640f;
	}
}
