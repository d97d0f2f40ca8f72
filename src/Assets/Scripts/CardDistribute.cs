/*
 * Deals cards on a timer to each player in turn, then allows single extra draws from the deck.
 * Start resets Player's turn state and zeroes the per-player layout arrays. Each interval, Update
 * draws one card for Player's current player at that player's anchor, passes the turn and moves
 * the camera. Once the countdown runs out, the static done flag is raised for IsDone to report.
 */
using UnityEngine;

public class CardDistribute : MonoBehaviour
{
    public float secondsBetweenDraw = 3f;
    public float drawNextTimer;
    public float drawStartTimer;
    public CardDeck deck;
    public GameObject[] playerPosition;
    public CardInHand card;
    /// <summary>
    /// Per-player count of cards placed so far; it is sent to the deck as the index of the next
    /// card.
    /// </summary>
    private int[] cardIndex;
    public int cardsLeft;
    public int dummyValue;
    /// <summary>
    /// Per-player placement offsets from the anchor. Each placed card adds 0.59 to maxX, so a
    /// player's third card lands 1.18 right of the anchor.
    /// </summary>
    private float[] maxX, maxY;
    public static bool done;
    public bool enableStraightFlushTest = true;
    public GameObject mainCamera;
    private float cam = 11.14f;
    public AudioSource cardSFX;

    void Start()
    {
        // Update makes one draw per interval until this reaches zero.
        cardsLeft = 37;
        maxX = new float[3];
        maxY = new float[3];
        cardIndex = new int[3];
        Player.Reset();
        // Player.Reset runs first because the lookups below index by Player.GetCurrentPlayer.
        for (int i = 0; i < 3; i++) { maxX[i] = 0; maxY[i] = 0; cardIndex[i] = 0; }
        done = false;
    }

    void Update()
    {
        // Seconds elapsed since the last draw or since the timer last restarted.
        drawNextTimer = Time.time - drawStartTimer;

        if (drawNextTimer >= secondsBetweenDraw)
        {
            if (cardsLeft > 0)
            {
                cardSFX.Play();
                if (!enableStraightFlushTest) deck.drawCard(playerPosition[Player.GetCurrentPlayer()].transform.position.x, -4, playerPosition[Player.GetCurrentPlayer()].transform.position.x + maxX[Player.GetCurrentPlayer()], playerPosition[Player.GetCurrentPlayer()].transform.position.y - 1, 0, 0.25f, card, Player.GetCurrentPlayer(), dummyValue, cardIndex[Player.GetCurrentPlayer()], false);
                else deck.drawCardStraightFlushTest(playerPosition[Player.GetCurrentPlayer()].transform.position.x, -4, playerPosition[Player.GetCurrentPlayer()].transform.position.x + maxX[Player.GetCurrentPlayer()], playerPosition[Player.GetCurrentPlayer()].transform.position.y - 1, 0, 0.25f, card, Player.GetCurrentPlayer(), 4, cardIndex[Player.GetCurrentPlayer()], false);
                cardsLeft--;
                cardIndex[Player.GetCurrentPlayer()]++;
                maxX[Player.GetCurrentPlayer()] += 0.59f;
                // The turn is not passed after the final timed draw, so the player who got the
                // last card stays current.
                if(cardsLeft > 0) Player.ChangePlayer();
                // Keeps the camera's x and z and sets its height to 3 above the new current
                // player's anchor.
                mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, playerPosition[Player.GetCurrentPlayer()].transform.position.y + 3f, mainCamera.transform.position.z);
            }
            else done = true;
            // The timer restarts even when nothing is drawn, so done is set again at every later
            // interval.
            drawStartTimer = Time.time;
            drawNextTimer = 0;
        }
    }

    public void DrawFromDeck()
    {
        if (CardDeck.cardsRemaining() > 0)
        {
            // Unlike the timed deal, this passes true as the last argument and also subtracts maxY
            // from the height.
            deck.drawCard(playerPosition[Player.GetCurrentPlayer()].transform.position.x, -4, playerPosition[Player.GetCurrentPlayer()].transform.position.x + maxX[Player.GetCurrentPlayer()], playerPosition[Player.GetCurrentPlayer()].transform.position.y - 1 - maxY[Player.GetCurrentPlayer()], 0, 0.25f, card, Player.GetCurrentPlayer(), dummyValue, cardIndex[Player.GetCurrentPlayer()], true);
            cardIndex[Player.GetCurrentPlayer()]++;
            maxX[Player.GetCurrentPlayer()] += 0.59f;
        }
        else print("All cards have been used up.");
    }

    public void DeductCardCount()
    {
        // Moves the current player's next placement back by one slot, so the next card drawn for
        // that player takes the previous card's position.
        maxX[Player.GetCurrentPlayer()] -= 0.59f;
    }

    public Transform GetPlayerPosition(int playerIndex)
    {
        return playerPosition[playerIndex].transform;
    }

    public static bool IsDone()
    {
        return done;
    }
}
