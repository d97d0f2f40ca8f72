/*
 * Holds whose turn it is and the per-player flags as static state shared by all callers. Reset
 * must run before the flag methods, because it allocates the arrays sized by CardSettings and
 * picks a random starting player. Methods without an index act on the current player.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private static int player;
    public static int playersRemaining;
    private static bool[] isFolded, gotMelded, enableDraw;
    private static int[] meldCount;
    void Start()
    {
        playersRemaining = 3;
    }

    public static void ChangePlayer()
    {
        // Advances the turn and wraps around. With three players, 2 becomes 3 and is then reset to
        // 0.
        if (player < CardSettings.getNumberOfPlayer()) { player++; if(player == CardSettings.getNumberOfPlayer()) player = 0; }
    }

    public static void ChangePlayer(int index)
    {
        // Jumps to the given index, but if the stored player is out of range it falls back to 0
        // instead.
        if (player < CardSettings.getNumberOfPlayer()) player = index;
        else player = 0;
    }

    public static void Reset()
    {
        // Range with int arguments excludes its upper bound, so this yields 0, 1 or 2.
        player = UnityEngine.Random.Range(0, 3);
        isFolded = new bool[CardSettings.getNumberOfPlayer()];
        gotMelded = new bool[CardSettings.getNumberOfPlayer()];
        enableDraw = new bool[CardSettings.getNumberOfPlayer()];
        meldCount = new int[CardSettings.getNumberOfPlayer()];
        for(int i = 0; i < CardSettings.getNumberOfPlayer(); i++)
        {
            isFolded[i] = false;
            gotMelded[i] = false;
            enableDraw[i] = true;
            meldCount[i] = 0;
        }
    }

    public static void Melded()
    {
        gotMelded[player] = true;
        // gotMelded stays true once set, while meldCount keeps rising until ResetMeldCount clears
        // it.
        meldCount[player]++;
        print("[ PLAYER ] --> Player "+ (player + 1) +" first time meld is " + gotMelded[player]);
    }

    public static void ResetMeldCount()
    {
        meldCount[player] = 0;
        // Clearing the count and re-enabling draws together lets CanDraw return true again.
        enableDraw[player] = true;
    }

    public static void Fold()
    {
        isFolded[player] = true;
    }

    public static void DisableDraw()
    {
        enableDraw[player] = false;
    }

    public static void DisableDraw(int playerIndex)
    {
        enableDraw[playerIndex] = false;
    }

    public static bool GotFirstMeld(int playerIndex)
    {
        return gotMelded[playerIndex];
    }

    public static bool IsFolded(int playerIndex)
    {
        return isFolded[playerIndex];
    }

    public static bool CanDraw()
    {
        // For example, a meldCount of 4, or any earlier DisableDraw, blocks drawing.
        if (meldCount[player] < 4 && enableDraw[player]) return true;
        return false;
    }

    public static int GetCurrentPlayer()
    {
        return player;
    }

    public static int GetPrevPlayer()
    {
        if (player - 1 > -1) return player - 1;
        // Wraps from 0 to 2 whatever the configured player count.
        return 2;
    }

    public static int GetPrevPlayer(int playerIndex)
    {
        if (playerIndex - 1 > -1) return playerIndex - 1;
        return 2;
    }

    public static int GetNextPlayer()
    {
        if(player+1 < 3) return player+1;
        // Wraps from 2 to 0, so only indices below 3 are produced.
        return 0;
    }

    public static int GetNextPlayer(int playerIndex)
    {
        if (playerIndex + 1 < 3) return playerIndex + 1;
        return 0;
    }
}
