/*
 * Per-player score entry; points and money are kept as text, alongside win and tie flags.
 */
using UnityEngine;

public class ScoreModel : MonoBehaviour
{
	public string player;
	public string points;
	public string money;
	public bool tie;
	public bool win;
}
