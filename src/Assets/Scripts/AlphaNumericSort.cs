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
    private static List<GameObject> data1;
    private static List<ScoreModel> data2;

    // Sets the game object list
    public static void SetGameObjectList(List<GameObject> list)
    {
        // For debugging in Play Mode
        Debug.Log("[ ALPHA NUMERIC SORT ] --> Processing by alpha-numeric order...");

        data1 = list;

        // Adding padding value to all game object instances in a given game object list
        for (int i = 0; i < data1.Count; i++) {
            Match match = Regex.Match(data1[i].name, @"(\d+)");
            if (!match.Success) continue;
            string padded = match.ToString().PadLeft(5, '0');
            data1[i].name = data1[i].name.Remove(match.Index, match.Length).Insert(match.Index, padded);
        }

        // For debugging in Play Mode
        Debug.Log("[ ALPHA NUMERIC SORT ] --> Set.");
    }

    // Sets the score list
    public static void SetStringList(List<ScoreModel> list) 
    {
        // For debugging in Play Mode
        Debug.Log("[ ALPHA NUMERIC SORT ] --> Processing by alpha-numeric order...");

        data2 = list;

        // Adding padding value to the points and money of all score entries
        for(int i = 0; i < data2.Count; i++) {
            Match match = Regex.Match(data2[i].points, @"(\d+)");
            if (match.Success) {
                string padded = match.ToString().PadLeft(5, '0');
                data2[i].points = data2[i].points.Remove(match.Index, match.Length).Insert(match.Index, padded);
            }

            Match match2 = Regex.Match(data2[i].money, @"(\d+)");
            if (match2.Success) {
                string padded2 = match2.ToString().PadLeft(5, '0');
                data2[i].money = data2[i].money.Remove(match2.Index, match2.Length).Insert(match2.Index, padded2);
            }
        }

        // For debugging in Play Mode
        Debug.Log("[ ALPHA NUMERIC SORT ] --> Set.");
    }

    // Gets the game object list
    public static List<GameObject> GetGameObjectList() { return data1; }

    // Gets the score list
    public static List<ScoreModel> GetStringList() { return data2; }
}
