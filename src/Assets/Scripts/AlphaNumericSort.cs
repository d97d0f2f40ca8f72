using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic; // Refers to the .NET framework w/c allows generics and collections

/// <summary>
/// Basically, we have to perform alpha-numeric sort on a given list of game objects
/// and score entries.
/// 
/// So we have to add padding value to all numbers in a given list,
/// so that a plain string sort keeps them in numeric order.
/// </summary>
public class AlphaNumericSort : MonoBehaviour
{
    /// <summary>
    /// The Set methods keep the caller's list and rename or rewrite its elements in place.
    /// </summary>
    private static List<GameObject> gameObjectList;
    private static List<ScoreModel> scoreList;

    // Sets the game object list
    public static void SetGameObjectList(List<GameObject> list)
    {
        // For debugging in Play Mode
        Debug.Log("[ ALPHA NUMERIC SORT ] --> Processing by alpha-numeric order...");

        gameObjectList = list;

        // Adding padding value to all game object instances in a given game object list
        for (int i = 0; i < gameObjectList.Count; i++) {
            // Only the first run of digits in a name is padded; later numbers stay as they are.
            Match match = Regex.Match(gameObjectList[i].name, @"(\d+)");
            if (!match.Success) continue;
            // Example: "Card7" becomes "Card00007". Runs of five or more digits keep their width,
            // so textual order is numeric only up to 99999. A repeat call leaves padded names
            // unchanged.
            string padded = match.ToString().PadLeft(5, '0');
            // Remove then Insert at the match index swaps exactly the digit run, keeping the text
            // around it.
            gameObjectList[i].name = gameObjectList[i].name.Remove(match.Index, match.Length).Insert(match.Index, padded);
        }

        // For debugging in Play Mode
        Debug.Log("[ ALPHA NUMERIC SORT ] --> Set.");
    }

    // Sets the score list
    public static void SetScoreList(List<ScoreModel> list) 
    {
        // For debugging in Play Mode
        Debug.Log("[ ALPHA NUMERIC SORT ] --> Processing by alpha-numeric order...");

        scoreList = list;

        // Adding padding value to the points and money of all score entries
        for(int i = 0; i < scoreList.Count; i++) {
            // Points and money are padded separately; a field without digits is left untouched.
            Match match = Regex.Match(scoreList[i].points, @"(\d+)");
            if (match.Success) {
                string padded = match.ToString().PadLeft(5, '0');
                scoreList[i].points = scoreList[i].points.Remove(match.Index, match.Length).Insert(match.Index, padded);
            }

            Match match2 = Regex.Match(scoreList[i].money, @"(\d+)");
            if (match2.Success) {
                string padded2 = match2.ToString().PadLeft(5, '0');
                scoreList[i].money = scoreList[i].money.Remove(match2.Index, match2.Length).Insert(match2.Index, padded2);
            }
        }

        // For debugging in Play Mode
        Debug.Log("[ ALPHA NUMERIC SORT ] --> Set.");
    }

    // Gets the game object list
    public static List<GameObject> GetGameObjectList() { return gameObjectList; }

    // Gets the score list
    public static List<ScoreModel> GetScoreList() { return scoreList; }
}
