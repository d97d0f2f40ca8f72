/*
 * Converts fractional layout positions into pixels: each method divides a screen dimension by
 * maxSize and multiplies by minSize, so setX(25, 32) on a 1280-pixel-wide screen gives 1000.
 */
using UnityEngine;

public class Adjust : MonoBehaviour {

	public static float setSquare (float minSize, float maxSize)
	{
		return Screen.height / maxSize * minSize;
	}

	public static float setX (float minSize, float maxSize)
	{
		return Screen.width / maxSize * minSize;
	}

	public static float setY (float minSize, float maxSize)
	{
		return Screen.height / maxSize * minSize;
	}

	public static float setWidth (float minSize, float maxSize)
	{
		return Screen.width / maxSize * minSize;
	}

	public static float setHeight (float minSize, float maxSize)
	{
		return Screen.height / maxSize * minSize;
	}
}
