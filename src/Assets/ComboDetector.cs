using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Combo detector.
/// In strategy mode, the detector is moved onto the meld row of a touched melded card. The melded cards it meets
/// join the combo, and their owner and group are where PerformMeldStrategy puts the new cards.
/// </summary>
public class ComboDetector : MonoBehaviour
{
	public ComboCheck check;
	private static int playerIndex;
	private static int groupNumber;
	private static bool isReading;
	private bool valid;
	private int currentCardValue;
	private List<GameObject> cardsRead = new List<GameObject>();

	void Start()
	{
		isReading = false;
	}

	void Update()
	{
		// With no meld read, a meld made in strategy mode (from the discard) stands as the current player's own new meld.
		if (!isReading) {
			playerIndex = Player.GetCurrentPlayer();
			groupNumber = check.GetGroupNumber(playerIndex);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		CardPosition[] cp = col.gameObject.GetComponents<CardPosition>();
		if (!check.IsStrategyMode() || cp.Length == 0 || !cp[0].isMelded) return;

		playerIndex = cp[0].getPlayerIndex();
		groupNumber = cp[0].getCardGroupNumber();
		check.buildCardCombo(col.gameObject);
		cardsRead.Add(col.gameObject);
		isReading = true;
		valid = true;
		print("[ COMBO DETECTOR ] --> Read " + col.gameObject.name + " of player " + (playerIndex + 1) + "'s meld " + groupNumber + " (touched card " + currentCardValue + ").");
	}

	void OnTriggerExit(Collider col)
	{
		cardsRead.Remove(col.gameObject);
		isReading = cardsRead.Count > 0;
	}

	public void UpdateDetectPosition(Vector3 position, Transform[] meldPosition)
	{
		transform.position = position;
	}

	public void SetCurrentCardValue(int value)
	{
		currentCardValue = value;
	}

	public bool isValid()
	{
		return valid;
	}

	public void ValidReset()
	{
		valid = false;
	}

	public static int GetPlayerIndex()
	{
		return playerIndex;
	}

	public static int GetGroupNumber()
	{
		return groupNumber;
	}

	public static bool isReadingDetector()
	{
		return isReading;
	}
}
