/*
 * Builds the round's ranking text for the Results screen. The first call picks the round's winner
 * from the hands' points, pays that winner and counts the players out of money. The doneComputing
 * flag keeps these steps from running again, while every call rebuilds the ranked lines and
 * appends them to text. The CONTINUE label decides whether the lines are ordered by points or by
 * money.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class Results
{
	#region Ladderized Rank.
	/// <summary>
	/// Kept between calls, so redraws after the first one still mark the same player as WINNER.
	/// </summary>
	private int winner;

	// Ranks the players by points before CONTINUE and by money after it; pays the round's winner once
	private void LadderizedRank()
	{
		// There is one entry per player, and the hand's total score is the value ranked here,
		// lowest first.
		int[] points = new int[CardSettings.getNumberOfPlayer()];
		for(int i = 0; i < points.Length; i++) {
			points[i] = hand.GetTotalScore(i);
		}
		int lowest = points.Min();

		if(!doneComputing) {
			// IndexOf takes the first player with the lowest score. For points {12, 5, 5}, the
			// winner is player index 1.
			winner = System.Array.IndexOf(points, lowest);
			// Where DRAW was called, a player who ties the caller's points beats the caller
			if(CardSettings.IsDraw() && CardSettings.IsCurrentDrawer(winner)) {
				for(int i = 0; i < points.Length; i++) {
					if(i != winner && points[i] == lowest) {
						winner = i;
						break;
					}
				}
			}
			CardSettings.raisePlayerBet(winner);
			for(int i = 0; i < points.Length; i++) {
				if(CardSettings.IsCurrentDrawer(i)) {
					CardSettings.CancelDrawer(i);
				}
				// A player with no money left adds to noMoney, which is counted once per round
				// because of the doneComputing guard.
				if(!CardSettings.isThereMoneyLeft(i)) {
					noMoney++;
				}
			}
			print("[ RESULTS ] --> Player " + (winner + 1) + " wins the round.");
			doneComputing = true;
		}

		// TIE marks every player on the lowest score, but only when at least two players share it.
		bool shared = points.Count(p => p == lowest) > 1;
		List<ScoreModel> scores = new List<ScoreModel>();
		for(int i = 0; i < points.Length; i++) {
			ScoreModel score = new ScoreModel();
			score.player = "Player " + (i + 1);
			score.points = points[i].ToString();
			score.money = CardSettings.getPlayerMoney(i).ToString();
			score.win = i == winner;
			score.tie = shared && points[i] == lowest;
			scores.Add(score);
		}

		AlphaNumericSort.SetScoreList(scores);
		IEnumerable<ScoreModel> ranking;
		if(buttonLabel.Equals("CONTINUE")) {
			ranking = AlphaNumericSort.GetScoreList().OrderBy(orderByPoints);
		} else {
			ranking = AlphaNumericSort.GetScoreList().OrderByDescending(orderByMoney);
		}

		int rank = 1;
		foreach(ScoreModel score in ranking) {
			// The text is appended to, not replaced.
			text.text += rank + ". " + score.player + "   " + int.Parse(score.points) + " pt(s)   ₱" + int.Parse(score.money)
				+ (score.win ? "   WINNER" : "") + (score.tie ? "   TIE" : "") + "\n";
			rank++;
		}
	}
	#endregion
}
