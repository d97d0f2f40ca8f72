// One test a job of shared/jobs.md, played through example/ with the commands a user types.
using System.IO;
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Time moves in 0.125 s frames. The scene must still be Splash after 2.75 s and must be Main
    /// Menu one frame later.
    /// </summary>
    [Fact]
    public void SplashLoadsMainMenuAfterThreeSeconds()
    {
        Game game = new Game();
        game.Run("wait 2.75");
        Assert.Equal("Splash", Engine.scene);
        game.Run("wait 0.125");
        Assert.Equal("Main Menu", Engine.scene);
    }

    /// <summary>
    /// The confirm sound played once and the error sound never, so the typed settings passed. The
    /// banner flag is false because the scene load destroyed the banner.
    /// </summary>
    [Fact]
    public void StartGameStoresSettingsAndLoadsTheGame()
    {
        Game game = Game.Menu();
        MainMenuModel model = Game.Find<MainMenuModel>();
        ButtonOnClickEvent events = Game.Find<ButtonOnClickEvent>();
        game.Run("type rounds 2");
        game.Run("type startingMoney 500");
        game.Run("click START GAME");
        Assert.Equal((1, 0), (events.confirmSFX.timesPlayed, events.errorSFX.timesPlayed));
        Assert.False(model.menuPanel.activeSelf);
        Assert.True(model.loadingPanel.activeSelf);
        Assert.False(BannerClient.IsShowing);
        Assert.Equal("Game Scene 1", Engine.scene);
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(500, CardSettings.getPlayerMoney(i)));
        Assert.False(CardSettings.IsLastRound());
    }

    /// <summary>
    /// While MENU has the panel hidden, START GAME is absent from the screen because it is the
    /// panel's child.
    /// </summary>
    [Fact]
    public void MainMenuButtonsToggleLogReplayAndQuit()
    {
        Game game = Game.Menu();
        MainMenuModel model = Game.Find<MainMenuModel>();
        game.Run("click MENU");
        Assert.False(model.menuPanel.activeSelf);
        Assert.DoesNotContain("[START GAME]", game.screen);
        game.Run("click MENU");
        Assert.True(model.menuPanel.activeSelf);

        StringWriter log = new StringWriter();
        game.Run("type rounds 3");
        game.Run("type startingMoney 400");
        game.Run("type ante 7");
        // The log is captured only from here on, so only TEST FIELDS output is checked. "\r" is
        // stripped so the match holds with Windows line endings.
        System.Console.SetError(log);
        game.Run("click TEST FIELDS");
        Assert.Contains("No. of rounds: 3\nStarting Money: 400\nAnte: 7", log.ToString().Replace("\r", ""));

        game.Run("click START GAME");
        Assert.Equal(7, CardSettings.getAnte());
        game.Run("click QUIT GAME");
        Assert.Equal("Main Menu", Engine.scene);
        // PLAY passes no model, yet money is still 400 from the earlier START GAME.
        game.Run("click PLAY");
        Assert.Equal("Game Scene 1", Engine.scene);
        Assert.Equal(400, CardSettings.getPlayerMoney(0));

        game.Run("click QUIT GAME");
        // This is looked up after the last QUIT GAME, so it is the rebuilt menu's object, and its
        // count of 1 is QUIT's confirm sound alone.
        ButtonOnClickEvent events = Game.Find<ButtonOnClickEvent>();
        game.Run("click QUIT");
        Assert.True(Engine.quit);
        Assert.Equal(1, events.confirmSFX.timesPlayed);
    }

    /// <summary>
    /// Leaving the menu runs OnDestroy on started scripts, which makes BannerAds destroy its banner
    /// and log that line.
    /// </summary>
    [Fact]
    public void BannerShowsOnTheMainMenu()
    {
        Game game = Game.Menu();
        Assert.True(BannerClient.IsShowing);
        Assert.Contains("[ banner ad ]", game.screen);

        StringWriter log = new StringWriter();
        System.Console.SetError(log);
        game.Run("type rounds 2");
        game.Run("type startingMoney 500");
        game.Run("click START GAME");
        Assert.Contains("[ BANNER CLIENT ] --> Banner destroyed.", log.ToString());
    }

    [Fact]
    public void SatelliteCameraMovesOutOfView()
    {
        Game.Menu();
        Vector3 position = Game.Find<CameraListener>().transform.position;
        Assert.Equal((999f, 999f, 999f), (position.x, position.y, position.z));
    }

    /// <summary>
    /// One card is dealt at once and the next after 3 s. The sum over three hands counts every card
    /// dealt so far.
    /// </summary>
    [Fact]
    public void DealGivesThirteenAndTwelveCardsOneEveryThreeSeconds()
    {
        UnityEngine.Random.InitState(3);
        Game game = Game.Menu();
        game.Run("type rounds 1");
        game.Run("type startingMoney 100");
        game.Run("click START GAME");
        CardInHand hand = Game.Find<CardInHand>();
        CardDistribute distribute = Game.Find<CardDistribute>();
        System.Func<int> dealt = () => Enumerable.Range(0, 3).Sum(i => hand.GetNumberOfCardsInHand(i));
        Assert.Equal(1, dealt());
        game.Run("wait 2.875");
        Assert.Equal(1, dealt());
        game.Run("wait 0.125");
        Assert.Equal(2, dealt());
        // The last card dealt is also the second card, taken while it is still moving.
        CardPosition second = CardDeck.yourCard.GetComponent<CardPosition>();
        // During the deal the camera sits 3 above the current player's position.
        Assert.Equal(distribute.GetPlayerPosition(Game.Current).position.y + 3, Camera.main.transform.position.y);
        game.Run("wait 0.5");
        Assert.True(-4 < second.transform.position.y && second.transform.position.y < second.endY);

        game.Run("wait 111");
        Assert.Equal((second.endX, second.endY), (second.transform.position.x, second.transform.position.y));
        Assert.True(CardDistribute.IsDone());
        // 13 + 12 + 12 = 37 cards are dealt from 52, leaving 15.
        Assert.Equal(15, CardDeck.cardsRemaining());
        Assert.Equal(13, hand.GetNumberOfCardsInHand(Game.Current));
        Assert.Equal(24, hand.GetNumberOfCardsInHand(Player.GetNextPlayer()) + hand.GetNumberOfCardsInHand(Player.GetNextPlayer(Player.GetNextPlayer())));
        // The name is cut at " (", so a card dealt twice would collapse to one entry and drop the
        // count below 37.
        Assert.Equal(37, Enumerable.Range(0, 3).SelectMany(game.Hand).Select(c => c.name.Split(" (")[0]).Distinct().Count());
    }

    /// <summary>
    /// Deal stops before DONE, and DECK PILE appears only after DONE ends the betting.
    /// </summary>
    [Fact]
    public void BetChipsRaiseLowerAndDone()
    {
        Game game = Game.Deal(1);
        game.Run("click ₱5");
        game.Run("click RAISE +5");
        Assert.Contains("ENTER AMOUNT:\n6", game.screen);
        Assert.Equal(495, CardSettings.getPlayerMoney(2));
        game.Run("click LOWER BET");
        Assert.Equal(5, CardSettings.getAmountRaised(1));
        Assert.False(game.Shows("DECK PILE"));
        game.Run("click DONE");
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(491, CardSettings.getPlayerMoney(i)));
        Assert.True(game.Shows("DECK PILE"));
    }

    /// <summary>
    /// The drawn card moves the hand from 13 to 14 and the deck from 15 to 14.
    /// </summary>
    [Fact]
    public void DeckPileGivesTheCurrentPlayerACard()
    {
        Game game = Game.Dealt(1);
        game.Run("click DECK PILE");
        Assert.Equal(14, game.Hand(0).Count);
        Assert.Equal(14, CardDeck.cardsRemaining());
        Assert.True(game.Shows("DUMP"));
    }

    /// <summary>
    /// A first touch lifts the card by 0.25, and a second touch restores it exactly.
    /// </summary>
    [Fact]
    public void TouchingACardRaisesAndLowersIt()
    {
        Game game = Game.Dealt(1);
        CardPosition card = game.Hand(0)[0].GetComponent<CardPosition>();
        float y = card.transform.position.y;
        game.Run("touch Spades of 6 (0)");
        Assert.True(card.isToggled);
        Assert.Equal(y + 0.25f, card.transform.position.y);
        Assert.Contains("You touched Spades of 6 (0).", game.screen);
        game.Run("touch Spades of 6 (0)");
        Assert.False(card.isToggled);
        Assert.Equal(y, card.transform.position.y);
    }

    /// <summary>
    /// Two touched cards do not offer HAND MELD, but the third completes the Clubs run. The hand
    /// goes 14 − 3 = 11.
    /// </summary>
    [Fact]
    public void HandMeldLaysARunOnTheTable()
    {
        Game game = Game.Dealt(1);
        game.Run("click DECK PILE");
        game.Touch("Clubs of 9 (0)", "Clubs of 10 (0)");
        Assert.False(game.Shows("HAND MELD"));
        game.Run("touch Clubs of 11 (0)");
        game.Run("click HAND MELD");
        Assert.Equal(3, game.Meld(0).Count);
        Assert.Equal(11, game.Hand(0).Count);
        Assert.Contains("P1 meld 0: Clubs of 9 (1's MELDED CARD)", game.screen);
    }

    /// <summary>
    /// With two cards touched, DUMP leaves both the turn and the 14-card hand unchanged. With one
    /// card touched, the turn passes to index 1.
    /// </summary>
    [Fact]
    public void DumpTakesExactlyOneCardAndPassesTheTurn()
    {
        Game game = Game.Dealt(1);
        game.Run("click DECK PILE");
        game.Touch("Spades of 6 (0)", "Hearts of 7 (0)");
        game.Run("click DUMP");
        Assert.Equal((0, 14), (Game.Current, game.Hand(0).Count));
        game.Run("touch Hearts of 7 (0)");
        game.Run("click DUMP");
        Assert.Equal((1, 13), (Game.Current, game.Hand(0).Count));
        Assert.Contains("discard pile: Spades of 6 (0) / (DUMP PILE)", game.screen);
    }

    /// <summary>
    /// CANCEL keeps both counts: player index 1 still holds 12 and the meld 3. HAND MELD then moves
    /// Clubs 8 onto meld group 0, giving 11 and 4.
    /// </summary>
    [Fact]
    public void LayOffExtendsAnotherPlayersMeldAndCostsItsOwnerTheDraw()
    {
        Game game = Game.FirstMeld();
        game.Run("click ENABLE STRATEGY");
        game.Touch("Clubs of 9 (1", "Clubs of 8 (1)");
        game.Run("click CANCEL");
        Assert.Equal(12, game.Hand(1).Count);
        Assert.Equal(3, game.Meld(0).Count);

        game.Run("click ENABLE STRATEGY");
        game.Touch("Clubs of 9 (1", "Clubs of 8 (1)");
        game.Run("click HAND MELD");
        Assert.Equal(11, game.Hand(1).Count);
        Assert.Equal(4, game.Meld(0).Count);
        Assert.All(game.Meld(0), c => Assert.Equal(0, c.getCardGroupNumber()));
        game.Run("touch Spades of 7 (1)");
        game.Run("click DUMP");
        game.DrawAndDump();
        Assert.Equal(0, Game.Current);
        Assert.False(game.Shows("DRAW"));
    }

    /// <summary>
    /// The two 8s from the hand and the taken Hearts 8 make the meld, leaving 12 − 2 = 10 cards and
    /// no discard pile.
    /// </summary>
    [Fact]
    public void DumpMeldTakesThePreviousPlayersDiscard()
    {
        Game game = Game.DumpMeld();
        Assert.Equal(new[] { 8, 8, 8 }, game.Meld(1).Select(c => c.getCardNumber()));
        Assert.Equal(10, game.Hand(1).Count);
        Assert.DoesNotContain("discard pile", game.screen);
    }

    [Fact]
    public void DrawAfterAMeldAndATurnEndsTheRoundAsADrawMatch()
    {
        Game game = Game.FirstMeld();
        game.DrawAndDump();
        game.DrawAndDump();
        game.Run("click DRAW");
        Assert.True(Results.IfResultsRunning());
        game.Run("wait 0.25");
        Assert.Contains("Round 1 Result\n\n1. Player ", game.screen);
        Assert.False(CardSettings.IsDraw());
        int[] points = Enumerable.Range(0, 3).Select(Game.Find<CardInHand>().GetTotalScore).ToArray();
        // The winner's number is read from the first ranked line. The pay check sums the other two
        // scores' gaps to the winner, plus 3 over 499. For points {10, 20, 25} with winner 0, the
        // money is 499 + 15 + 10 + 3 = 527.
        int winner = int.Parse(game.screen.Split("1. Player ")[1].Split(' ')[0]) - 1;
        Assert.Equal(points.Min(), points[winner]);
        Assert.Equal(499 + (points[(winner + 2) % 3] - points[winner]) + (points[(winner + 1) % 3] - points[winner]) + 3, CardSettings.getPlayerMoney(winner));
    }

    [Fact]
    public void ResultsRankPayAndLeadThroughTheRoundsBackToTheMenu()
    {
        Game game = Game.Dealt(1);
        game.PlayOut();
        string[] lines = game.screen.Split('\n').Where(l => l.Length > 2 && l[1] == '.').ToArray();
        int[] points = lines.Select(l => int.Parse(l.Split("   ")[1].Split(' ')[0])).ToArray();
        // Before CONTINUE, the ranked lines must be in ascending points. After the last round's
        // CONTINUE, they must be in descending money.
        Assert.Equal(points.OrderBy(p => p), points);
        Assert.Contains("WINNER", lines[0]);
        Assert.Equal(499 + 7, CardSettings.getPlayerMoney(int.Parse(lines[0].Split(' ')[2]) - 1));

        game.Run("click CONTINUE");
        Assert.Contains("Overall Result", game.screen);
        game.Run("click NEXT ROUND");
        Assert.Equal(2, CardSettings.GetCurrentRound());
        Assert.Equal(498 + 7, Enumerable.Range(0, 3).Max(CardSettings.getPlayerMoney));
        game.Run("wait 114");
        game.Run("click DONE");
        game.PlayOut();
        Assert.Contains("Final Round Result", game.screen);
        game.Run("click CONTINUE");
        int[] money = game.screen.Split('\n').Where(l => l.Length > 2 && l[1] == '.').Select(l => int.Parse(l.Split('₱')[1].Split(' ')[0])).ToArray();
        Assert.Equal(money.OrderByDescending(m => m), money);
        game.Run("click Main Menu");
        Assert.Equal("Main Menu", Engine.scene);
    }

    /// <summary>
    /// Player 2's list is ordered by suit name and then by number. Total Value sums getCardNumber,
    /// so face cards add 10.
    /// </summary>
    [Fact]
    public void DebugViewsListAHandSortedAndTheCurrentTotal()
    {
        Game game = Game.Dealt(1);
        game.Run("click SEE ALL CARDS P2");
        Assert.Contains("All of player 2's cards: \nClubs of 1 (1)\nClubs of 8 (1)\nDiamonds of 3 (1)\nDiamonds of 8 (1)\nDiamonds of 12 (1)\nHearts of 2 (1)", game.screen);
        game.Run("click CLOSE");
        Assert.Contains("Prev: 2\nNext: 1\nTotal Value: " + game.Hand(0).Sum(c => c.GetComponent<CardPosition>().getCardNumber()), game.screen);
    }

    /// <summary>
    /// The submitted text is appended after a newline, and the field is cleared and focused again.
    /// </summary>
    [Fact]
    public void TestUIEchoesSubmittedText()
    {
        Game game = new Game("Test UI");
        game.Run("type input hello there");
        Assert.Equal("\nhello there", Game.Find<Text>().text);
        InputField input = Game.Find<InputField>();
        Assert.Equal((string.Empty, true), (input.text, input.isFocused));
    }
}
