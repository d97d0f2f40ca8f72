/*
 * Loads the main menu once endTime seconds (3 by default) have passed since the startTimer time
 * value.
 */
using UnityEngine;

public class Transition : MonoBehaviour
{
	public float nextTimer;
	public float startTimer;
	public float endTime = 3.0f;

	private void Update()
	{
		nextTimer = Time.time - startTimer;

		if(nextTimer >= endTime) {
			Application.LoadLevel("Main Menu");
		}
	}
}
