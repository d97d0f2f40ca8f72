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
        System.Console.SetError(TextWriter.Null);
        screen = host.Start(scene);
    }

    public string Run(string command)
    {
        screen = host.Run(command);
        Assert.False(screen.StartsWith("!"), command + "\n" + screen);
        return screen;
    }

    public static T Find<T>() { return Engine.objects.SelectMany(o => o.GetComponents<T>()).First(); }

    // From the start to a dealt, bet game: splash, menu, settings typed in, START GAME, the deal, DONE.
    public static Game Dealt(int seed, string rounds = "2", string money = "500")
    {
        UnityEngine.Random.InitState(seed);
        Game game = new Game();
        game.Run("wait 3");
        game.Run("type rounds " + rounds);
        game.Run("type startingMoney " + money);
        game.Run("click START GAME");
        game.Run("wait 114");
        game.Run("click DONE");
        return game;
    }

    public static int Current { get { return Player.GetCurrentPlayer(); } }

    public List<GameObject> Hand(int player) { return Find<CardInHand>().GetAllCardsInHand(player).ToList(); }

    public bool Shows(string button) { return Engine.buttons.Contains(button); }

    // The current player draws, then dumps the first card of the hand.
    public void DrawAndDump()
    {
        Run("click DECK PILE");
        Run("touch " + Hand(Current)[0].name);
        Run("click DUMP");
    }
}
