using UnityEngine;

/// <summary>
/// Camera listener.
/// The satellite camera has only one purpose, and that is to act as the listener
/// for GUI in MDR.
/// </summary>
public class CameraListener : MonoBehaviour
{
	private Vector3 pos;

	/*
	 * Right border holder.
	 */
	private Vector3 borderPos;
	public Transform border;

	/// <summary>
	/// The camera is moved to (999, 999, 999), out of view, and pos keeps its starting spot.
	/// </summary>
	void Start()
	{
		// Store the current position.
		pos = transform.position;

		// Move camera from the center to a faraway position, and make
		// this camera appear as if it disappears in the screen.
		transform.position = new Vector3(999, 999, 999);

		// Border position
		borderPos = new Vector3(0.5f, 0.51f, 0);
	}

	/*
	 * Frame.
	 */
	void Update()
	{
	}
}
