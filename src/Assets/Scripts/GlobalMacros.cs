/*
 * Static screen width and height that other scripts read and SplashManager overwrites.
 */
using UnityEngine;

public class GScreen {
	public static float width = Screen.width;
	public static float height = Screen.height;
}
