/*
 * Builds a pool of card prefabs for the configured number of decks and instantiates them one at a
 * time into players' hands. Start fills cards by cycling through the 52 prefabs in cardsToBeCopied
 * once per deck, and resets the static counters through InitializeNumberOfCards. Each drawCard
 * call picks a slot (the caller's dummyValue in infinite mode, otherwise a random slot not picked
 * before) and clones that prefab. It then sets up the clone's CardPosition for the deal animation,
 * stacks its sorting order and collider depth above earlier cards, names it and hands it to
 * CardInHand. The static remaining count and picked-slot list are shared by every CardDeck
 * instance.
 */
using UnityEngine;
using System;
using System.Collections;

public class CardDeck : MonoBehaviour
{
    public bool enableInfiniteCards = true;
    public bool EnableDebugMode;
    public float scaleX = 1, scaleY = 1;
    private Vector3 startPos;
    private int order = 3;
    private int index;
    private int[] testFlush;
    private static int maxNumberofCards = 52;
    private static int cardsRemainingOnDeck;
    public bool disableSpawner;
    public GameObject[] cards, cardsToBeCopied;
    /// <summary>
    /// Static, so it holds the most recent card instantiated by any deck.
    /// </summary>
    public static GameObject yourCard;
    /// <summary>
    /// Slots already handed out by newCardNumber; recreated empty by InitializeNumberOfCards.
    /// </summary>
    private static ArrayList numbers;
    private CardPosition[] position;
    public float scaleZ;
    private GameObject[] players;
    public int cardDrawn;

    void Start()
    {
        // Total slots are 52 per deck, e.g. two decks give 104.
        index = maxNumberofCards * CardSettings.getNumberOfDeck();
        testFlush = new int[3];
        InitializeNumberOfCards();
        int n = 0;
        cards = new GameObject[index];
        if(EnableDebugMode) Debug.Log("Total no. of cards: " + cardsRemainingOnDeck);
        // Slot i gets prefab i mod 52, so with two decks slot 52 reuses cardsToBeCopied[0];
        // cardsToBeCopied needs at least 52 entries.
        for (int i = 0; i < index; i++)
        {
            cards[i] = cardsToBeCopied[n];
            n++;
            if (n == maxNumberofCards) n = 0;
        }
        // index is reused as the per-draw slot from here on.
        index = 0;
    }

    /// <summary>
    /// Spawns one card at (minX, minY), which CardPosition animates toward (maxX, maxY) at speed
    /// per frame while turning from rotation axis. cardID and playerIndex are stored on the card,
    /// and isDrawFromDeckOnly turns on the flip animation.
    /// </summary>
    public void drawCard(float minX, float minY, float maxX, float maxY, float axis, float speed, CardInHand cardInHand, int playerIndex, int dummyValue, int cardID, bool isDrawFromDeckOnly)
    {
        // In infinite mode the same slot can be drawn any number of times; otherwise newCardNumber
        // returns a slot not drawn since the last reset.
        if (enableInfiniteCards) index = dummyValue;
        else index = newCardNumber(maxNumberofCards * CardSettings.getNumberOfDeck());
            
        if (cards[index] != null)
        {
            yourCard = Instantiate(cards[index]);
        }
        else
        {
            // An empty slot is skipped by stepping forward, wrapping to 0 at the end of the array,
            // until a filled slot is found and cloned.
            while (cards[index] == null)
            {
                if (index < (cards.Length - 1)) index++;
                else index = 0;

                // Instantiating a slot that refers to a destroyed object throws
                // MissingReferenceException; it is logged and the search continues.
                try
                {
                    if (cards[index] != null)
                    {
                        yourCard = Instantiate(cards[index]);
                    }
                }
                catch (MissingReferenceException e) 
                { 
                    if (EnableDebugMode) Debug.Log("No reference in this card."); 
                }
                if(EnableDebugMode) Debug.Log("Card already taken. Repeating...");
            }
        }

        yourCard.transform.position = new Vector3(minX, minY, 0);
        yourCard.transform.localScale = new Vector3(scaleX, scaleY, 1);
        position = yourCard.GetComponents<CardPosition>();
        SpriteRenderer[] render = yourCard.GetComponents<SpriteRenderer>();
        BoxCollider[] collider = yourCard.GetComponents<BoxCollider>();
        if (EnableDebugMode) Debug.Log("Card drawn : " + position[0].getCardNumber() + " (" + position[0].gameObject.name + ")");

        // The count is decremented only at the end of the method, so the log subtracts one to show
        // the value after this draw.
        if (EnableDebugMode) Debug.Log("Card remaining on this deck: " + (cardsRemainingOnDeck - 1).ToString());
        position[0].setDrawFromDeck(false);
        position[0].setX(minX);
        position[0].setY(minY);
        position[0].setAxisY(axis);
        position[0].setEndPositionX(maxX);
        position[0].setEndPositionY(maxY);
        position[0].setDrawSpeed(speed);
        position[0].setPlayerIndex(playerIndex);
        position[0].setCardValueIndex(cardID);
        position[0].enableCardFlip(isDrawFromDeckOnly);
        position[0].setDrawFromDeck(isDrawFromDeckOnly);

        // Each card gets a higher sorting order than the one before, so later cards render above
        // earlier ones; the collider depth starts at the inspector value of scaleZ and grows by
        // 0.01 per draw.
        render[0].sortingOrder = order;
        collider[0].size = new Vector3(collider[0].size.x, collider[0].size.y, scaleZ);
        collider[0].center = new Vector3(0, 0, -0.13f);
        order++;
        scaleZ += 0.01f;

        // Face cards report number 10, so cardType tells them apart and the name uses 13, 12 or
        // 11; e.g. a King whose suit is "Hearts" dealt to player 1 is named "Hearts of 13 (1)".
        if (position[0].getCardNumber() == 10)
        {
            if (position[0].cardType.Contains("King")) yourCard.name = position[0].getSuit() + " of " + 13 + " (" + position[0].getPlayerIndex() + ")";
            else if (position[0].cardType.Contains("Queen")) yourCard.name = position[0].getSuit() + " of " + 12 + " (" + position[0].getPlayerIndex() + ")";
            else if (position[0].cardType.Contains("Jack")) yourCard.name = position[0].getSuit() + " of " + 11 + " (" + position[0].getPlayerIndex() + ")";
            else yourCard.name = position[0].getSuit() + " of " + 10 + " (" + position[0].getPlayerIndex() + ")";
        }
        else yourCard.name = position[0].getSuit() + " of " + position[0].getCardNumber() + " (" + position[0].getPlayerIndex() + ")";
        cardInHand.AddCard(position[0].getPlayerIndex(), yourCard);
        cardsRemainingOnDeck--;
    }
    /// <summary>
    /// Works like drawCard, but each player index walks its own counter through the first slots of
    /// cards in order, so consecutive draws for one player come from consecutive prefabs.
    /// playerIndex has to be 0 to 2, the size of testFlush.
    /// </summary>
    public void drawCardStraightFlushTest(float minX, float minY, float maxX, float maxY, float axis, float speed, CardInHand cardInHand, int playerIndex, int dummyValue, int cardID, bool isDrawFromDeckOnly)
    {
        // The counter advances before use, so a player's first card comes from slot 1; once it
        // reaches 13 it goes back to 0.
        if (testFlush[playerIndex] < 13)
        {
            testFlush[playerIndex] += 1;
        }
        else
        {
            testFlush[playerIndex] = 0;
        }
        if (cards[testFlush[playerIndex]] != null)
        {
            yourCard = Instantiate(cards[testFlush[playerIndex]]);
        }
        else
        {
            // Empty slots are skipped by stepping the counter forward, going back to 0 once it
            // reaches 10.
            while (cards[testFlush[playerIndex]] == null)
            {
                if (testFlush[playerIndex] < 10)
                {
                    testFlush[playerIndex] += 1;
                }
                else
                {
                    testFlush[playerIndex] = 0;
                }

                try
                {
                    if (cards[testFlush[playerIndex]] != null)
                    {
                        yourCard = Instantiate(cards[testFlush[playerIndex]]);
                    }
                }
                catch (MissingReferenceException e)
                {
                    if (EnableDebugMode) Debug.Log("No reference in this card.");
                }
                if (EnableDebugMode) Debug.Log("Card already taken. Repeating...");
            }
        }

        yourCard.transform.position = new Vector3(minX, minY, 0);
        yourCard.transform.localScale = new Vector3(scaleX, scaleY, 1);
        position = yourCard.GetComponents<CardPosition>();
        SpriteRenderer[] render = yourCard.GetComponents<SpriteRenderer>();
        BoxCollider[] collider = yourCard.GetComponents<BoxCollider>();
        if (EnableDebugMode) Debug.Log("Card drawn : " + position[0].getCardNumber() + " (" + position[0].gameObject.name + ")");

        if (EnableDebugMode) Debug.Log("Card remaining on this deck: " + (cardsRemainingOnDeck - 1).ToString());
        position[0].setDrawFromDeck(false);
        position[0].setX(minX);
        position[0].setY(minY);
        position[0].setAxisY(axis);
        position[0].setEndPositionX(maxX);
        position[0].setEndPositionY(maxY);
        position[0].setDrawSpeed(speed);
        position[0].setPlayerIndex(playerIndex);
        position[0].setCardValueIndex(cardID);
        position[0].enableCardFlip(isDrawFromDeckOnly);
        position[0].setDrawFromDeck(isDrawFromDeckOnly);

        render[0].sortingOrder = order;
        collider[0].size = new Vector3(collider[0].size.x, collider[0].size.y, scaleZ);
        collider[0].center = new Vector3(0, 0, -0.13f);
        order++;
        scaleZ += 0.01f;
            
        // Here the number comes first and is used unchanged, so face cards are named with 10.
        yourCard.name = position[0].getCardNumber() + " of " + position[0].getSuit() + " (" + position[0].getPlayerIndex() + ")";
        cardInHand.AddCard(position[0].getPlayerIndex(), yourCard);
        cardsRemainingOnDeck--;
    }

    public string getMessageFromDeck()
    {
        return "This is CARD DECK from " + gameObject.name;
    }

    public int getCardNumberFromDeck()
    {
        return cardDrawn;
    }

    /// <summary>
    /// Draws from 0 to max-1 until it hits a number not yet in numbers, records it and returns it;
    /// e.g. with max 52 and 51 already taken, each try has a 1 in 52 chance of being accepted.
    /// </summary>
    public int newCardNumber(int max)
    {
        int x = 0;
        bool done = true;
        while (done)
        {
            x = UnityEngine.Random.Range(0, max);
            if (!(numbers.Contains(x)))
            {
                numbers.Add(x);
                done = false;
            }
        }
        return x;
    }

    /// <summary>
    /// Static, so calling it resets the count and the drawn list for every deck.
    /// </summary>
    public static void InitializeNumberOfCards()
    {
       cardsRemainingOnDeck = maxNumberofCards * CardSettings.getNumberOfDeck();
       numbers = new ArrayList();
    }

    public static int cardsRemaining()
    {
        return cardsRemainingOnDeck;
    }

}
