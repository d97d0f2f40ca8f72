// Plays the game through example/'s host with the commands a user types, and reads what the scenes hold.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public readonly Host host = new Host();
    public string screen;

    public Game(string scene = Scenes.Splash)
    {
        // Debug.Log goes to standard error, so this silences script logs; tests that read the log
        // set their own writer afterwards.
        System.Console.SetError(TextWriter.Null);
        screen = host.Start(scene);
    }

    public string Run(string command)
    {
        screen = host.Run(command);
        // A screen starting with "!" fails the test, with the command and the screen in the
        // message.
        Assert.False(screen.StartsWith("!"), command + "\n" + screen);
        return screen;
    }

    /// <summary>
    /// First throws when no component of type T is in the scene.
    /// </summary>
    public static T Find<T>() { return Engine.objects.SelectMany(o => o.GetComponents<T>()).First(); }

    public static Game Menu()
    {
        Game game = new Game();
        game.Run("wait 3");
        return game;
    }

    // From the start to the end of the deal: splash, menu, settings typed in, START GAME, 37 cards dealt.
    public static Game Deal(int seed, string rounds = "2")
    {
        // Seeding happens before the menu so that the deal, and the card names the tests touch,
        // repeat for a seed.
        UnityEngine.Random.InitState(seed);
        Game game = Menu();
        game.Run("type rounds " + rounds);
        game.Run("type startingMoney 500");
        game.Run("click START GAME");
        // The whole deal of 37 cards, one every three seconds, is done within 114 seconds.
        game.Run("wait 114");
        return game;
    }

    public static Game Dealt(int seed, string rounds = "2")
    {
        Game game = Deal(seed, rounds);
        // DONE closes the betting; DECK PILE is offered only after it.
        game.Run("click DONE");
        return game;
    }

    public static int Current { get { return Player.GetCurrentPlayer(); } }

    public List<GameObject> Hand(int player) { return Find<CardInHand>().GetAllCardsInHand(player).ToList(); }

    public List<CardPosition> Meld(int player) { return Engine.objects.SelectMany(o => o.GetComponents<CardPosition>()).Where(c => c.isMelded && c.getPlayerIndex() == player).ToList(); }

    public bool Shows(string button) { return Engine.buttons.Contains(button); }

    public void Touch(params string[] cards) { foreach (string card in cards) Run("touch " + card); }

    // The current player draws, lets the card land, then dumps the first card of the hand.
    public void DrawAndDump()
    {
        Run("click DECK PILE");
        Run("wait 1.5");
        Run("touch " + Hand(Current)[0].name);
        Run("click DUMP");
    }

    // Turns of draw and dump until the deck runs out and the result shows.
    public void PlayOut()
    {
        // The 20-turn cap makes a game that never reaches the results fail at the assert instead
        // of looping forever.
        for (int turn = 0; turn < 20 && !Results.IfResultsRunning(); turn++) DrawAndDump();
        Assert.True(Results.IfResultsRunning());
        // The result screen is read only after this wait.
        Run("wait 0.25");
    }

    // Seed 1 deals first to player 1, who draws, melds Clubs 9-10-J and dumps the given card.
    public static Game FirstMeld(string dump = "Spades of 13 (0)")
    {
        Game game = Dealt(1);
        game.Run("click DECK PILE");
        game.Touch("Clubs of 9 (0)", "Clubs of 10 (0)", "Clubs of 11 (0)");
        game.Run("click HAND MELD");
        game.Touch(dump);
        game.Run("click DUMP");
        return game;
    }

    // After FirstMeld, player 2 takes player 1's Hearts 8 with Clubs 8 and Diamonds 8 (DUMP MELD).
    public static Game DumpMeld()
    {
        Game game = FirstMeld("Hearts of 8 (0)");
        game.Run("click ENABLE STRATEGY");
        game.Touch("Hearts of 8", "Clubs of 8 (1)", "Diamonds of 8 (1)");
        game.Run("click DUMP MELD");
        return game;
    }

    // A card as the deck makes it, out of the scene.
    public static GameObject Card(string suit, int number)
    {
        GameObject card = new GameObject(suit + " of " + number + " (0)");
        // Removing it from Engine.objects means no frame sends it messages, and Find and Meld
        // never see it.
        Engine.objects.Remove(card);
        CardPosition position = card.AddComponent<CardPosition>();
        position.suit = suit;
        // Face cards count 10; e.g. 12 gives cardNumber 10 and cardType "Queen", index 12 - 11 =
        // 1.
        position.cardNumber = System.Math.Min(number, 10);
        position.cardType = number > 10 ? new[] { "Jack", "Queen", "King" }[number - 11] : "Number";
        return card;
    }

    // Replaces a player's hand with the given cards, e.g. "Hearts 5".
    public static void SetHand(int player, params string[] cards)
    {
        CardInHand hand = Find<CardInHand>();
        // ToArray copies the hand first, so removing cards doesn't change the sequence being
        // looped over.
        foreach (GameObject card in hand.GetAllCardsInHand(player).ToArray()) hand.RemoveCard(player, card);
        // "Hearts 5" splits into suit "Hearts" and number 5; a card string without a number
        // throws.
        foreach (string card in cards) hand.AddCard(player, Card(card.Split(' ')[0], int.Parse(card.Split(' ')[1])));
    }
}
