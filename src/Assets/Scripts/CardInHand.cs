/*
 * Holds each player's hand as a list of card GameObjects and scores it. Arrays are sized from
 * CardSettings.getNumberOfPlayer in Start. AddCard and RemoveCard keep a per-player remaining
 * count in step with the list. ComputeResult walks the hand in name order through a ComboCheck,
 * first for straight flushes and then for matching kinds. It sums every card number into
 * totalAddition and every combo value into totalDeduction, adding back cards counted in both.
 * GetTotalScore then subtracts the two. Some methods take a player index, while IsAllCardsGone,
 * SetPlayerOut and IsPlayerOut act on Player.GetCurrentPlayer. An optional debug panel prints
 * hands to cardText.
 */
using UnityEngine;
using System.Collections.Generic;   // For List
using System.Text.RegularExpressions;
using System;
using System.Linq;  // For OrderBy

public class CardInHand : MonoBehaviour {

    // global variables
    private int index;  // inital index of game object
    private static int[] streak;          // controls streak wins
    private static int[] bestStreak;    // set as best streak wins
    private static int[] multiplier; // bonus cards for streak

    // lists per player
    private int[] cardsRemaining;
    /// <summary>
    /// Filled only by the AddCard(int, int, string) overload; scoring and lookups read values from
    /// each card's CardPosition component instead.
    /// </summary>
    List<int>[] number;                    // value
    List<string>[] suit;                   // type of suit
    /// <summary>
    /// The main per-player store: lookups, sorting, scoring and the debug listings all read from
    /// these lists.
    /// </summary>
    private List<GameObject>[] card;    // all cards in player's hand
    private static int[] cardIndex;         // current index
    private bool[] isPlayerOut;             // returns true of player made straight flush
    private int[] totalAddition;            // keep track of multiple addition for leftover cards
    private int[] totalDeduction;        // keep track of deduction from card value in combo

    // optional variables
    public bool enableDebugMode;    // view all cards in hands
    /// <summary>
    /// When set, the debug buttons list cards through ResortAndRegroupCard in name order instead of
    /// hand order.
    /// </summary>
    public bool SortCardOrder;      // sort cards to see chronological order
    public GUIText cardText;        // label

	// Use this for initialization
	void Start ()
    {
        // Every array is sized once from the player count, so that count must be set before this
        // component starts.
        this.number = new List<int>[CardSettings.getNumberOfPlayer()];
        this.suit = new List<string>[CardSettings.getNumberOfPlayer()];
        this.card = new List<GameObject>[CardSettings.getNumberOfPlayer()];
        cardIndex = new int[CardSettings.getNumberOfPlayer()];
        this.cardsRemaining = new int[CardSettings.getNumberOfPlayer()];
        
        // for players
        Player.playersRemaining = 3;
        // Reset here only, so after Start a player marked out stays out.
        isPlayerOut = new bool[CardSettings.getNumberOfPlayer()];
        totalAddition = new int[CardSettings.getNumberOfPlayer()];
        totalDeduction = new int[CardSettings.getNumberOfPlayer()];

        for (int i = 0; i < CardSettings.getNumberOfPlayer(); i++)
        {
            this.number[i] = new List<int>();
            this.suit[i] = new List<string>();
            this.card[i] = new List<GameObject>();
            cardIndex[i] = 0;
            this.cardsRemaining[i] = 0;
            this.totalAddition[i] = 0;
            this.totalDeduction[i] = 0;
            this.isPlayerOut[i] = false;
        }


        // Caches the current player at start; later methods call Player.GetCurrentPlayer again
        // rather than reading this field.
        index = Player.GetCurrentPlayer();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnGUI ()
    {
        if (enableDebugMode)
        {
            // buttons
            if (GUI.Button(new Rect(Adjust.setX(1, 32), Adjust.setY(14F, 16), Adjust.setWidth(4F, 32), Adjust.setHeight(1.5F, 18)),
                "SEE ALL CARDS P1"))
            {
                print("All of player 1's cards:");

                cardText.text = "All of player 1's cards: \n";

                List<int> l = new List<int>();

                // In the sorted branch the list l is never filled, so the "Card x" console lines
                // come only from the unsorted branch.
                if (SortCardOrder)
                {
                    ResortAndRegroupCard(0);
                }
                else
                {
                    foreach (GameObject go in card[0])
                    {
                        CardPosition[] cp = go.GetComponents<CardPosition>();
                        print("[ CARD IN HAND ] --> " + cp[0].getSuit() + " " + cp[0].getCardNumber() + " at player " + (1) + ".");
                        cardText.text += "" + cp[0].getSuit() + " " + cp[0].getCardNumber() + " at player " + (1) + ". \n";
                        l.Add(cp[0].getCardNumber());
                    }
                }

                // Numeric sort for the console output only; the label keeps hand order.
                l.Sort();
                foreach(int x in l)
                {
                    print("Card " + x);
                }

                
            }
            if (GUI.Button(new Rect(Adjust.setX(6, 32), Adjust.setY(14F, 16), Adjust.setWidth(4F, 32), Adjust.setHeight(1.5F, 18)),
                            "SEE ALL CARDS P2"))
            {
                print("All of player 2's cards: ");
                cardText.text = "All of player 2's cards: \n";
                List<int> l = new List<int>();

                if (SortCardOrder)
                {
                    ResortAndRegroupCard(1);
                }
                else
                {
                    foreach (GameObject go in card[1])
                    {
                        CardPosition[] cp = go.GetComponents<CardPosition>();
                        print("[ CARD IN HAND ] --> " + cp[0].getSuit() + " " + cp[0].getCardNumber() + " at player " + (2) + ".");
                        cardText.text += "" + cp[0].getSuit() + " " + cp[0].getCardNumber() + " at player " + (2) + ". \n";
                        l.Add(cp[0].getCardNumber());
                    }
                }

                l.Sort();
                foreach (int x in l)
                {
                    print("Card " + x);
                }


            }
            if (GUI.Button(new Rect(Adjust.setX(11, 32), Adjust.setY(14F, 16), Adjust.setWidth(4F, 32), Adjust.setHeight(1.5F, 18)),
                            "SEE ALL CARDS P3"))
            {
                print("All of player 3's cards: ");
                cardText.text = "All of player 3's cards: \n";
                List<int> l = new List<int>();

                if (SortCardOrder)
                {
                    ResortAndRegroupCard(2);
                }
                else
                {
                    foreach (GameObject go in card[2])
                    {
                        CardPosition[] cp = go.GetComponents<CardPosition>();
                        print("[ CARD IN HAND ] --> " + cp[0].getSuit() + " " + cp[0].getCardNumber() + " at player " + (3) + ".");
                        cardText.text += "" + cp[0].getSuit() + " " + cp[0].getCardNumber() + " at player " + (3) + ". \n";
                        l.Add(cp[0].getCardNumber());
                    }
                }

                l.Sort();
                foreach (int x in l)
                {
                    print("Card " + x);
                }
            }
            if (GUI.Button(new Rect(Adjust.setX(16, 32), Adjust.setY(14F, 16), Adjust.setWidth(4F, 32), Adjust.setHeight(1.5F, 18)),
                            "CLOSE"))
            {
                print("Gone.");
                int t = 0;

                // Sums the raw card numbers of the current player with no combo deductions, unlike
                // ComputeResult.
                foreach (GameObject go in card[Player.GetCurrentPlayer()])
                {
                    CardPosition[] cp = go.GetComponents<CardPosition>();
                    t += cp[0].getCardNumber();
                }

                cardText.text = "Prev: "+ Player.GetPrevPlayer() + "\nNext: " + Player.GetNextPlayer() + "\nTotal Value: " + t;
            }
        }
        
    }

    // adds card object by forming a new card data
    public void AddCard(int playerIndex, int cardValue, string suitSymbol)
    {
        // Records only number and suit; it neither adds a GameObject nor changes cardsRemaining,
        // so IsAllCardsGone ignores cards added this way.
        number[playerIndex].Add(cardValue);
        suit[playerIndex].Add(suitSymbol);
    }
    
    // add card object by attaching it to a new card data
    public void AddCard(int playerIndex, GameObject card)
    {
        // No duplicate check: adding the same GameObject twice stores it twice and counts 2.
        this.card[playerIndex].Add(card);
        this.cardsRemaining[playerIndex]++;
    }

    // remove card game object
    public void RemoveCard (int playerIndex, GameObject card)
    {
        // The count drops only when the object was actually found and removed, so removing an
        // absent card leaves it unchanged.
        if (!this.card[playerIndex].Remove(card)) return;
        this.cardsRemaining[playerIndex]--;
    }

    // overloaded removal
    public void RemoveCard (int playerIndex, int cardIndex)
    {
        // RemoveAt throws on an out-of-range index before the count is touched.
        this.card[playerIndex].RemoveAt(cardIndex);
        this.cardsRemaining[playerIndex]--;
    }

    // return suit of card
    public string GetSuit(int playerIndex, int index)
    {
        // IndexOf returns the first position of an object, so if one GameObject is stored twice,
        // its later copy never matches.
        foreach (GameObject go in card[playerIndex])
        {
            CardPosition[] cp = go.GetComponents<CardPosition>();
            if (card[playerIndex].IndexOf(go) == index)
            {
                print("CARD IN HAND --> Suit of player " + (playerIndex + 1) + " is " + cp[0].getSuit() + ".");
                return cp[0].getSuit();
            }
        }
        print("CARD IN HAND --> Suit of player " + (playerIndex + 1) + " is ERROR.");
        // Fallback when index is out of range or the hand is empty.
        return "nothing";
    }

    // return value of card
    public int GetCardValue(int playerIndex, int index)
    {
        foreach (GameObject go in card[playerIndex])
        {
            CardPosition[] cp = go.GetComponents<CardPosition>();
            if (card[playerIndex].IndexOf(go) == index)
            {
                print("CARD IN HAND --> Value returned as " + cp[0].getCardNumber() + " at player " + (playerIndex + 1) + ".");
                return cp[0].getCardNumber();
            }
        }
        print("CARD IN HAND --> Value returned as ERROR at player " + (playerIndex + 1) + ".");
        // Fallback value; it cannot be told apart from a card whose number is 0.
        return 0;
    }

    // returns true if all the cards in the player is gone
    public bool IsAllCardsGone()
    {
        // Checks the player returned by Player.GetCurrentPlayer, not a passed index.
        if (this.cardsRemaining[Player.GetCurrentPlayer()] <= 0)
        {
            print("All of cards in player " + (Player.GetCurrentPlayer() + 1) + "'s hand are gone.");
            return true;
        }
        print("All of cards in player " + (Player.GetCurrentPlayer() + 1) + "'s hand are still here yet.");
        return false;
    }

    public void SetPlayerOut()
    {
        // The guard makes playersRemaining drop only once per player, however often this is
        // called.
        if (!isPlayerOut[Player.GetCurrentPlayer()])
        {
            isPlayerOut[Player.GetCurrentPlayer()] = true;
            Player.playersRemaining--;
            print("PLAYER REMAINING: " + Player.playersRemaining);
        }
    }

    public bool IsPlayerOut()
    {
        return isPlayerOut[Player.GetCurrentPlayer()];
    }

    public static bool IsOnePlayerLeftInTheGame()
    {
        // playersRemaining starts at 3 in Start regardless of the player count; the check is true
        // once one or none remain.
        if (Player.playersRemaining <= 1)
        {
            return true;
        }
        return false;
    }

    private GameObject sort(GameObject go)
    {
        CardPosition[] cp = go.GetComponents<CardPosition>();
        go.name = (cp[0].getCardNumber() + " - " + cp[0].getSuit());
        return go;
    }

    private void ResortAndRegroupCard(int playerIndex)
    {

        //// ALPHANUMERIC SORT 
        AlphaNumericSort.SetGameObjectList(card[playerIndex]);
        // OrderBy on name uses default string comparison, so it orders character by character, not
        // by numeric value.
        var ls = AlphaNumericSort.GetGameObjectList().OrderBy(c => c.name);
        foreach (var c in ls)
        {
            // Removes a run of zeros before nonzero digits, so "007 - Spade" is shown as "7 -
            // Spade"; lines are appended after the header the caller set.
            cardText.text += Regex.Replace(c.name, "([0]+)([1-9]+)", "$2") + "\n";

        }
    }

    /// <summary>
    /// The call order matters: straight-flush pass, reset, match pass, CheckLastMeldOnHand, reading
    /// the totals, then a final reset. The first pass also adds each card's number to
    /// totalAddition. Both totals are zeroed only in Start, so calling this twice for one player
    /// adds to them again.
    /// </summary>
    public void ComputeResult(int playerIndex, ComboCheck check)
    {
        List<GameObject> g1 = new List<GameObject>();

        // check all combo in hand before putting them on the table

        //// ALPHANUMERIC SORT 
        AlphaNumericSort.SetGameObjectList(card[playerIndex]);
        var ls = AlphaNumericSort.GetGameObjectList().OrderBy(c => c.name);


        int counter = 0;

        print("\n- - -");
        print("All cards in player " + (playerIndex + 1) + ": ");

        // clean up all cards an put them on the node
        foreach (var c in ls)
        {
            CardPosition[] cp = c.GetComponents<CardPosition>();
            totalAddition[playerIndex] += cp[0].getCardNumber();

            // Cards reach the straight-flush check in name order, before they are renamed.
            check.ComputeStraightFlushInHand(playerIndex, c);
            print("For straight flush: " + c.name);

            // Keeps the first digit run of the current name, for example "7 of Hearts (0) "; the
            // new names persist and set the order of the second pass.
            c.name = (Regex.Match(c.name, "[0-9]+").Value + " of " + cp[0].getSuit() + " (" + playerIndex + ") ");
            g1.Add(c);


        }
        // Run between the two passes, so the match pass starts after the straight-flush pass has
        // been reset.
        check.ResetComboCheckInHand(playerIndex);

        AlphaNumericSort.SetGameObjectList(g1);
        var ls1 = AlphaNumericSort.GetGameObjectList().OrderBy(c => c.name);
        foreach (var c in ls1)
        {
            check.ComputeMatchKindInHand(playerIndex, c);
            print("For single or double pair: " + c.name);


        }

        print("- - -\n");

        // Must run after the match pass and before the straight-flush and kind totals are read
        // below.
        check.CheckLastMeldOnHand(playerIndex);

        foreach (int x in check.GetTotalValueFromStraightFlush(playerIndex))
        {
            totalDeduction[playerIndex] += x;

        }

        foreach (int x in check.GetTotalValueFromKind(playerIndex))
        {
            totalDeduction[playerIndex] += x;

        }

        // see if there's any possible duplicates
        foreach (Table.CardModel cmk in check.GetListCardDataFromMatch(playerIndex))
        {
            // Compares every match card with every straight-flush card to find cards counted in
            // both deductions.
            foreach (Table.CardModel cmst in check.GetListCardDataFromStraightFlush(playerIndex))
            {
                if (cmk.suit == cmst.suit && cmk.number == cmst.number)
                {
                    counter++;
                    // A card found in both combos was deducted twice, so one value is added back,
                    // capped at 10: a 12 found twice adds back 10.
                    totalDeduction[playerIndex] -= Math.Min(cmst.number, 10);
                    print("Duplication found: " + counter + "\nCard: " + cmst.suit + " " + cmst.number);
                }
                else
                {
                    print("No duplication of values found yet.");
                }
            }
        }

        // equate sums here           
        print("Total addition from player " + (playerIndex + 1) + ": " + totalAddition[playerIndex]);
        print("Total deduction from player " + (playerIndex + 1) + ": " + totalDeduction[playerIndex]);
        print("OVERALL: " + (totalAddition[playerIndex] - totalDeduction[playerIndex]) + "pt(s).");

        // Resets the check again so the next player's ComputeResult starts fresh.
        check.ResetComboCheckInHand(playerIndex);

    }

    // take the sum and apply formula here before setting it to CardSettings
    public int GetTotalScore (int playerIndex)
    {
        // Example: addition 40 and deduction 25 give 15. With addition 20 and deduction 27, -7 is
        // stored in CardSettings, but 0 is returned.
        int sum = totalAddition[playerIndex] - totalDeduction[playerIndex];

        CardSettings.SetTotalCardValues(playerIndex, sum);
        
        if (sum > 0) return sum; else return 0;
    }

    private static int CompareListByName(GameObject i1, GameObject i2)
    {
        string regexp1 = "([A-Za-z])([0-9]+)";
        string sVar1 = Regex.Match(i1.name, regexp1).Groups[0].Value;
        string sVar2 = Regex.Match(i2.name, regexp1).Groups[0].Value;

        print("COMPARE 1: " + sVar1 + " - " + sVar2);

        if (sVar1 != sVar2) //only compair numbers if starting letters are the same
            return sVar1.CompareTo(sVar2);

        string sVar1Num = Regex.Match(i1.name, regexp1).Groups[1].Value;
        string sVar2Num = Regex.Match(i2.name, regexp1).Groups[1].Value;

        print("COMPARE 2: " + sVar1Num + " - " + sVar2Num);

        return int.Parse(sVar1Num).CompareTo(int.Parse(sVar2Num));
    }

    // return all of the cards in the hand
    public List<GameObject> GetAllCardsInHand(int playerIndex)
    {
        // Returns the stored list itself, so callers that change it bypass cardsRemaining.
        return card[playerIndex];
    }

    // get total count
    public int GetNumberOfCardsInHand (int playerIndex)
    {
        // Indices of 3 or more are clamped to 2; negative indices are not handled.
        if (playerIndex >= 3)
        {
            playerIndex = 2;
        }
        // Same as the list's Count.
        return card[playerIndex].ToArray().Length;
    }
}
