// The rules that the jobs rest on, related cases grouped.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises the card game's rules through static state and scripted scenes. Money and bet rules go
/// through CardSettings. Combo and hand scoring go through ComboCheck and CardInHand. Turn order
/// goes through Player. The remaining tests cover menu input checks, zero-padded sorting, result
/// ranking, the meld detector and ending a round by melding. Most cases first rebuild state with
/// Game.Dealt, Game.Menu or Game.DumpMeld, then drive it with scripted Run commands or direct calls
/// and assert on the values or screen text that come out.
/// </summary>
public class RuleTests
{
    [Fact]
    public void PayoutsForEachWinTypeAndBetBounds()
    {
        // Resets bets and card totals on every call so that each win type is checked from the same
        // starting state.
        int[] Pay(int winType, int winner)
        {
            CardSettings.setPlayerBet(100, 2);
            CardSettings.SetTotalCardValues(0, 5);
            CardSettings.SetTotalCardValues(1, 20);
            CardSettings.SetTotalCardValues(2, 30);
            CardSettings.SetWinningIndex(winType);
            CardSettings.raisePlayerBet(winner);
            return Enumerable.Range(0, 3).Select(CardSettings.getPlayerMoney).ToArray();
        }
        // Each expected row shows only the winner's money changing; the other players stay at 100.
        Assert.Equal(new[] { 114, 100, 100 }, Pay(0, 0));
        Assert.Equal(new[] { 206, 100, 100 }, Pay(1, 0));
        Assert.Equal(new[] { 186, 100, 100 }, Pay(2, 0));
        Assert.Equal(new[] { 100, 104, 100 }, Pay(3, 1));

        CardSettings.setPlayerBet(100, 2);
        // Two raises of 60 from 100 money are expected to stop at what is left: the raised amount
        // goes from 2 to 102 and money reaches 0.
        CardSettings.changePlayerBet(0, 60, true);
        CardSettings.changePlayerBet(0, 60, true);
        Assert.Equal((102, 0), (CardSettings.getAmountRaised(0), CardSettings.getPlayerMoney(0)));
        // With no money left, a further raise leaves the raised amount unchanged at 102.
        CardSettings.changePlayerBet(0, 60, true);
        Assert.Equal(102, CardSettings.getAmountRaised(0));
        // Lowering by 150, more than was raised, is expected to stop at the base amount of 2 and
        // return money to 100.
        CardSettings.changePlayerBet(0, 150, false);
        Assert.Equal((2, 100), (CardSettings.getAmountRaised(0), CardSettings.getPlayerMoney(0)));
        // A minimum bet of 500 is larger than the 100 held, and the deduction is expected to leave
        // player 1 at 0 rather than negative.
        CardSettings.updateMinimumBet(500);
        CardSettings.deductPlayerBet(1);
        Assert.Equal(0, CardSettings.getPlayerMoney(1));
    }

    [Fact]
    public void ComboCheckFindsKindsAndRunsOfOneSuit()
    {
        Game.Dealt(1);
        ComboCheck check = Game.Find<ComboCheck>();
        TouchGameObjectController controller = Game.Find<TouchGameObjectController>();
        // Sets the toggle if it is off, so every combo case starts from the same controller state.
        if (!controller.IsCardToggled()) controller.ToggleFlag();
        (bool, bool, bool) Combo(params string[] cards)
        {
            // Each argument is "Suit Rank", split on the space into the suit and an integer rank.
            List<GameObject> combo = cards.Select(c => Game.Card(c.Split(' ')[0], int.Parse(c.Split(' ')[1]))).ToList();
            combo.ForEach(check.buildCardCombo);
            (bool, bool, bool) found = (check.is3OfAKind(), check.is4OfAKind(), check.isStraight());
            // Removes the cards again so the next case starts from an empty combo instead of
            // adding to this one.
            combo.ForEach(check.removeCard);
            return found;
        }
        Assert.Equal((true, false, false), Combo("Hearts 7", "Spades 7", "Clubs 7"));
        Assert.Equal((false, true, false), Combo("Hearts 7", "Spades 7", "Clubs 7", "Diamonds 7"));
        Assert.Equal((true, false, false), Combo("Hearts 13", "Spades 13", "Clubs 13"));
        Assert.Equal((false, false, true), Combo("Hearts 10", "Hearts 11", "Hearts 12"));
        // Cards given out of order still count as a run when they share one suit.
        Assert.Equal((false, false, true), Combo("Spades 5", "Spades 3", "Spades 4", "Spades 6"));
        // These cases fail for mixed suits, a gap in rank, and only two cards.
        Assert.Equal((false, false, false), Combo("Hearts 3", "Spades 4", "Hearts 5"));
        Assert.Equal((false, false, false), Combo("Hearts 3", "Hearts 4", "Hearts 6"));
        Assert.Equal((false, false, false), Combo("Hearts 3", "Hearts 4"));
    }

    [Fact]
    public void HandPointsLeaveOutRunsAndKindsOnce()
    {
        int Points(params string[] cards)
        {
            Game.Dealt(1);
            Game.SetHand(0, cards);
            CardInHand hand = Game.Find<CardInHand>();
            hand.ComputeResult(0, Game.Find<ComboCheck>());
            return hand.GetTotalScore(0);
        }
        // Rank 13 is expected to count as 10 here: 5 + 9 + 10 = 24.
        Assert.Equal(24, Points("Hearts 5", "Spades 9", "Clubs 13"));
        Assert.Equal(29, Points("Hearts 2", "Hearts 6", "Hearts 9", "Spades 4", "Clubs 8"));
        // The run 11, 12, 13 of Hearts is left out, leaving only the 9.
        Assert.Equal(9, Points("Hearts 11", "Hearts 12", "Hearts 13", "Spades 9"));
        Assert.Equal(10, Points("Clubs 2", "Clubs 3", "Clubs 4", "Clubs 5", "Clubs 10"));
        Assert.Equal(9, Points("Hearts 7", "Spades 7", "Clubs 7", "Diamonds 7", "Spades 9"));
        // Hearts 7 belongs to both the Hearts run 5, 6, 7 and the three 7s, yet it is left out
        // only once, leaving just Diamonds 2 for 2 points.
        Assert.Equal(2, Points("Hearts 5", "Hearts 6", "Hearts 7", "Spades 7", "Clubs 7", "Diamonds 2"));
    }

    [Fact]
    public void TurnsWrapAndSkipAPlayerWithNoMoney()
    {
        Player.Reset();
        Player.ChangePlayer(2);
        // From player 2, the next change wraps around to player 0.
        Player.ChangePlayer();
        Assert.Equal((0, 0), (Player.GetCurrentPlayer(), Player.GetNextPlayer(2)));

        Game game = Game.Dealt(1);
        // Raises the minimum bet to 1000 to drain player 1 to 0, then lowers it back so play can
        // go on.
        CardSettings.updateMinimumBet(1000);
        CardSettings.deductPlayerBet(1);
        CardSettings.updateMinimumBet(1);
        game.DrawAndDump();
        // After player 0 draws and dumps, the turn passes over the penniless player 1 to player 2.
        Assert.Equal(2, Game.Current);
        Assert.False(Results.IfResultsRunning());
    }

    [Fact]
    public void MenuRefusesBadRoundsAndMoney()
    {
        Game game = Game.Menu();
        ButtonOnClickEvent events = Game.Find<ButtonOnClickEvent>();
        // The pairs are non-numeric rounds, zero rounds, money of 50, money of 5000, and empty
        // money; the asserts expect each one to be refused.
        foreach ((string rounds, string money) in new[] { ("x", "500"), ("0", "500"), ("2", "50"), ("2", "5000"), ("2", "") })
        {
            game.Run("type rounds " + rounds);
            game.Run("type startingMoney " + money);
            game.Run("click START GAME");
            Assert.Equal("Main Menu", Engine.scene);
        }
        // Each of the five refusals plays the error sound once, and none plays the confirm sound.
        Assert.Equal((5, 0), (events.errorSFX.timesPlayed, events.confirmSFX.timesPlayed));
        Assert.True(Game.Find<MainMenuModel>().menuPanel.activeSelf);
    }

    [Fact]
    public void AlphaNumericSortPadsNumbersForStringOrder()
    {
        ScoreModel Score(string points, string money) { ScoreModel s = new ScoreModel(); s.points = points; s.money = money; return s; }
        AlphaNumericSort.SetScoreList(new List<ScoreModel> { Score("10", "95"), Score("9", "120"), Score("0", "1000") });
        // Points are padded to five digits, so ordinal string order matches numeric order: 00000,
        // 00009, 00010.
        Assert.Equal(new[] { "00000", "00009", "00010" }, AlphaNumericSort.GetScoreList().Select(s => s.points).OrderBy(p => p, System.StringComparer.Ordinal));
        Assert.Equal(new[] { "01000", "00120", "00095" }, AlphaNumericSort.GetScoreList().Select(s => s.money).OrderByDescending(m => m, System.StringComparer.Ordinal));

        GameObject card = Game.Card("Hearts", 9);
        AlphaNumericSort.SetGameObjectList(new List<GameObject> { card });
        // The card's rank in its name is padded the same way.
        Assert.Equal("Hearts of 00009 (0)", card.name);
    }

    [Fact]
    public void ResultsRankByPointsThenMoneyAndTheCallerLosesATie()
    {
        Game game = Game.Dealt(1);
        Game.SetHand(0, "Hearts 5");
        Game.SetHand(1, "Spades 5");
        Game.SetHand(2, "Clubs 9");
        // Marks player 0 as the drawer, with a hand of 5 points that ties player 1's.
        CardSettings.SetDrawer(true, 0);
        Results.EndGame(2);
        // Waits for the results to appear on screen before the text is read.
        game.Run("wait 0.25");
        // In the tie at 5 points, player 0 (shown as Player 1) loses and player 1 (shown as Player
        // 2) wins with ₱506.
        Assert.Contains("1. Player 1   5 pt(s)   ₱499   TIE\n2. Player 2   5 pt(s)   ₱506   WINNER   TIE\n3. Player 3   9 pt(s)   ₱499", game.screen);
        // The draw flag is expected to be cleared once the results are shown.
        Assert.False(CardSettings.IsDraw());
        game.Run("click CONTINUE");
        Assert.Contains("Overall Result\n\n1. Player 2   5 pt(s)   ₱506", game.screen);
    }

    [Fact]
    public void DetectorReadsOnlyTheTouchedMeldRow()
    {
        Game game = Game.DumpMeld();
        game.Run("touch Spades of 7 (1)");
        game.Run("click DUMP");

        game.Run("click ENABLE STRATEGY");
        game.Run("touch Diamonds of 8 (2");
        ComboCheck check = Game.Find<ComboCheck>();
        // Touching a card in player 1's meld group 0 makes the detector read that row as three of
        // a kind.
        Assert.True(ComboDetector.isReadingDetector());
        Assert.Equal((1, 0), (ComboDetector.GetPlayerIndex(), ComboDetector.GetGroupNumber()));
        Assert.True(check.is3OfAKind());
        game.Run("click CANCEL");
        game.Run("wait 0.5");
        Assert.False(ComboDetector.isReadingDetector());
        // After cancelling, no card in the first two melds keeps a Rigidbody.
        Assert.All(game.Meld(0).Concat(game.Meld(1)), c => Assert.Null(c.GetComponent<Rigidbody>()));
        Assert.Equal((2, 1), (ComboDetector.GetPlayerIndex(), check.GetGroupNumber(1)));
    }

    [Fact]
    public void MeldingTheLastCardsEndsTheRound()
    {
        Game game = Game.Dealt(1);
        game.Run("click DECK PILE");
        CardInHand hand = Game.Find<CardInHand>();
        // The && binds tighter than ||, so this removes every card that is not named Clubs of 9 or
        // Clubs of 1…, and also removes Clubs of 12.
        foreach (GameObject card in game.Hand(0).Where(c => !c.name.StartsWith("Clubs of 9") && !c.name.StartsWith("Clubs of 1") || c.name.StartsWith("Clubs of 12"))) hand.RemoveCard(0, card);
        game.Touch("Clubs of 9 (0)", "Clubs of 10 (0)", "Clubs of 11 (0)");
        game.Run("click HAND MELD");
        // Melding the remaining cards from the hand starts the results.
        Assert.True(Results.IfResultsRunning());
    }
}
