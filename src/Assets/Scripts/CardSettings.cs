/*
 * Holds the game settings and betting state as static fields, shared by all objects and kept
 * across scene loads: deck and player counts, each player's money and bet, ante, minimum bet,
 * round counters and draw flags. setNumberOfPlayer must run before setPlayerBet, which sizes every
 * per-player array from the player count, and every per-player method indexes those arrays.
 * changePlayerBet moves money between currentMoney and the bet in amount, and deductPlayerBet
 * charges ante plus minimum bet. raisePlayerBet pays out by the win type set with SetWinningIndex
 * and the hand totals set with SetTotalCardValues.
 */
using UnityEngine;

public class CardSettings : MonoBehaviour
{
    private static int deck = 1, player = 3, winTypeIndex, lastRound, currentRound;
    private static int[] currentMoney,newMoney, amount, totalCardValue;
    private static int minimumBet, ante;
    private static bool isFirstRound;
    private static bool[] isDrawer;
    private static bool isDraw;

    //Available Sets.
    public static void setNumberOfDeck(int amount) { deck = amount; }
    public static void setNumberOfPlayer(int amount) { player = amount; }
    /// <summary>
    /// Every player starts with amountBet money and a bet of rewardAmount, which also becomes the
    /// minimum bet; newMoney records the starting money as the cap for raises.
    /// </summary>
    public static void setPlayerBet(int amountBet, int rewardAmount)
    {
        currentMoney = new int[player];
        newMoney = new int[player];
        amount = new int[player];
        totalCardValue = new int[player];
        isDrawer = new bool[player];
        for (int i = 0; i < player; i++)
        {
            currentMoney[i] = amountBet;
            totalCardValue[i] = 0;
            newMoney[i] = currentMoney[i];
            amount[i] = rewardAmount;
            minimumBet = rewardAmount;
            isDrawer[i] = false;
            print("PLAYER " + (i + 1) + "MONEY: " + currentMoney[i]);
        }
        isFirstRound = true;
        isDraw = false;
    }
    public static void setAnte(int amount) { ante = amount; }

    //Available Gets.
    public static int getNumberOfDeck() { return deck; }
    public static int getNumberOfCards() { return deck * 52; }
    public static int getNumberOfPlayer() { return player; }
    public static int getAnte() { return ante; }

    /// <summary>
    /// Charges ante plus minimum bet and stops at 0; e.g. 100 money with ante 10 and minimum 20
    /// leaves 70, while 25 money leaves 0.
    /// </summary>
    public static void deductPlayerBet(int playerIndex)
    {
        currentMoney[playerIndex] = currentMoney[playerIndex] - ante - minimumBet;
        if (currentMoney[playerIndex] < 0) currentMoney[playerIndex] = 0;
    }

    /// <summary>
    /// Pays by the stored win type, with Ante meaning three times the player's bet. With a bet of
    /// 10, type 0 adds 4 × 10 + 30 = 70 and type 1 adds twice each neighbour's hand total plus 30.
    /// Type 2 adds each neighbour's total minus the player's own, times the bet, plus 30, which can
    /// come out negative. Any other type adds 20.
    /// </summary>
    public static void raisePlayerBet(int playerIndex)
    {
        isFirstRound = false;
        int Ante = amount[playerIndex] * 3;
        int prevPlayer = playerIndex - 1;
        int nextPlayer = playerIndex + 1;
        switch (winTypeIndex)
        {
            case 0:
                currentMoney[playerIndex] = (currentMoney[playerIndex] + ((amount[playerIndex]*2) * 2) + Ante);
                break;
            case 1:
                // Neighbours wrap around a table of three: player 0's previous is 2 and player 2's
                // next is 0.
                if (prevPlayer == -1) prevPlayer = 2;
                if (nextPlayer == 3) nextPlayer = 0;
                currentMoney[playerIndex] = (currentMoney[playerIndex] + ((2 * totalCardValue[prevPlayer]) + (2 * totalCardValue[nextPlayer])) + Ante);
                break;
            case 2:
                if (prevPlayer == -1) prevPlayer = 2;
                if (nextPlayer == 3) nextPlayer = 0;
                currentMoney[playerIndex] += (totalCardValue[prevPlayer] - totalCardValue[playerIndex]) * amount[playerIndex] + (totalCardValue[nextPlayer] - totalCardValue[playerIndex]) * amount[playerIndex] + Ante;
                break;
            default:
                currentMoney[playerIndex] = currentMoney[playerIndex] + (amount[playerIndex] * 2);
                break;
        }
    }

    /// <summary>
    /// Computes the same payout as raisePlayerBet for the given win type and only prints it,
    /// changing no money; the parameter hides the static winTypeIndex.
    /// </summary>
    public static void checkPlayerBet(int playerIndex, int winTypeIndex)
    {
        string text = "? ? ?";
        int Ante = amount[playerIndex] * 3;
        int prevPlayer = playerIndex - 1;
        int nextPlayer = playerIndex + 1;
        int actualReward = 0;
        switch (winTypeIndex)
        {
            case 0:
                text = "NORMAL MATCH";
                actualReward = (currentMoney[playerIndex] + ((amount[playerIndex] * 2) * 2) + Ante);
                break;
            case 1:
                text = "INSTA-WIN MATCH";
                if (prevPlayer == -1) prevPlayer = 2;
                if (nextPlayer == 3) nextPlayer = 0;
                actualReward = (currentMoney[playerIndex] + ((2 * totalCardValue[prevPlayer]) + (2 * totalCardValue[nextPlayer])) + Ante);
                break;
            case 2:
                text = "DRAW MATCH";
                if (prevPlayer == -1) prevPlayer = 2;
                if (nextPlayer == 3) nextPlayer = 0;
                actualReward += currentMoney[playerIndex] + ((totalCardValue[prevPlayer] - totalCardValue[playerIndex]) * amount[playerIndex] + (totalCardValue[nextPlayer] - totalCardValue[playerIndex]) * amount[playerIndex]) + Ante;
                break;
            default:
                
                actualReward = (currentMoney[playerIndex] + (amount[playerIndex] * 2));
                break;
        }
        print("[ CARD SETTINGS ] --> Actualy reward from player " + (playerIndex+1) + ": " + actualReward + " via " + text);
    }

    public static void SetWinningIndex(int index)
    {
        winTypeIndex = index;
    }

    public static void SetTotalCardValues(int playerIndex, int value)
    {
        totalCardValue[playerIndex] = value;
    }

    /// <summary>
    /// Raising moves amt from money into the bet while the bet is below the newMoney snapshot;
    /// lowering moves it back while the bet is above the minimum.
    /// </summary>
    public static void changePlayerBet(int playerIndex, int amt, bool isRaise)
    {
        if (isRaise)
        {
            if (amount[playerIndex] < newMoney[playerIndex])
            {
                amount[playerIndex] += amt;
                currentMoney[playerIndex] -= amt;
                // If money goes negative the shortfall comes back out of the bet; e.g. money 5,
                // bet 10, raise 20 gives bet 15 and money 0.
                if (currentMoney[playerIndex] < 0) { amount[playerIndex] += currentMoney[playerIndex]; currentMoney[playerIndex] = 0; }
            }
        }

        else{
            if (amount[playerIndex] > minimumBet)
            {
                amount[playerIndex] -= amt;
                currentMoney[playerIndex] += amt;
                // A bet pushed below the minimum is set back to it and the difference is taken
                // from money; e.g. minimum 10, bet 15, lower by 10 ends at bet 10 with money up 5.
                if (amount[playerIndex] < minimumBet) { currentMoney[playerIndex] -= minimumBet - amount[playerIndex]; amount[playerIndex] = minimumBet; }
            }
        }
    }

    public static int getPlayerMoney(int index)
    {
        return currentMoney[index];
    }

    public static int getAmountRaised(int index)
    {
        return amount[index];
    }

    /// <summary>
    /// Strictly greater, so a player holding exactly the minimum bet cannot bet.
    /// </summary>
    public static bool canPlayerBet(int playerIndex)
    {
        if (currentMoney[playerIndex] > minimumBet) return true;
        return false;
    }

    public static bool isThereMoneyLeft(int playerIndex)
    {
        if (currentMoney[playerIndex] > 0)
        {
            print(currentMoney[playerIndex] + " left... (PLAYER " + (playerIndex+1) + ")");
            return true;
        }
        else
        {
            print(currentMoney[playerIndex] + " left. (PLAYER " + (playerIndex + 1) + ")");
        }
        return false;
    }

    public static void updateMinimumBet(int bet) 
    { 
        minimumBet = bet; 
    }

    /// <summary>
    /// Refreshes the cap that changePlayerBet checks raises against.
    /// </summary>
    public static void updateNewMoneyChanged(int playerIndex)
    {
        newMoney[playerIndex] = currentMoney[playerIndex];
    }

    public static int getMinimumBet()
    {
        return minimumBet;
    }


    public static void resetBetAmount(int index){
        amount[index] = minimumBet;
    }

    public static void SetNumberofRounds(int round)
    {
        currentRound = 1;
        lastRound = round;
    }

    public static void NextRound()
    {
        currentRound++;
    }

    /// <summary>
    /// Jumps to the last round so IsLastRound returns true.
    /// </summary>
    public static void EndAllRounds()
    {
        currentRound = lastRound;
    }

    public static int GetCurrentRound()
    {
        return currentRound;
    }

    public static bool IsFirstRound()
    {
        return isFirstRound;
    }

    public static bool IsLastRound()
    {
        if(currentRound >= lastRound)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// isDraw is one flag for the whole table: any SetDrawer call sets it, even with enable false,
    /// and any CancelDrawer call clears it whatever the other players' entries hold.
    /// </summary>
    public static void SetDrawer(bool enable, int index)
    {
        isDrawer[index] = enable;
        isDraw = true;
    }

    public static void CancelDrawer(int index)
    {
        isDrawer[index] = false;
        isDraw = false;
    }

    public static bool IsCurrentDrawer(int index)
    {
        return isDrawer[index];
    }

    public static bool IsDraw()
    {
        return isDraw;
    }

}
