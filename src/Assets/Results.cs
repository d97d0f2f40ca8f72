using UnityEngine;

public partial class Results : MonoBehaviour
{
	public ComboCheck check;
	public CardInHand hand;
	public GUIText text;
	public GUITexture background;
	public GUISkin skin;
	/// <summary>
	/// Static, so the value outlasts a scene load; Start clears it so each loaded scene begins with
	/// results hidden.
	/// </summary>
	private static bool runResult = false;
	public bool isComputationDone = false;
	private bool doneComputing = false;
	private bool done = false;
	private string buttonLabel = "CONTINUE";
	private int noMoney = 0;
	public AudioSource confirmSFX;

	private void Start() {
		runResult = false;
		isComputationDone = false;
		doneComputing = false;
		buttonLabel = "CONTINUE";
		noMoney = 0;
	}

	private void Update() {
		// Runs ComputeResult for every player once per showing; isComputationDone stops the loop
		// from repeating on later frames.
		if(runResult && !isComputationDone) {
			for(int i = 0; i < CardSettings.getNumberOfPlayer(); i++) {
				hand.ComputeResult(i, check);
			}
			isComputationDone = true;
		}
	}

	private void OnGUI() {
		// Buttons runs before the results are drawn, so a label change from a click shows in the
		// same GUI pass.
		Buttons();

		if(runResult == true) {

			DisplayResultScreen();

		} else {

			// If there isn't any result to display, hide the result container and text
			background.pixelInset = new Rect(9999, 9999, 0, 0);
			text.text = " ";

		}
	}

	// Checks the the result of the cards that a player has
	public static void CheckResult()
	{
		// An empty deck or a single remaining player ends the game with winning index 0.
		if(CardInHand.IsOnePlayerLeftInTheGame()
		   || CardDeck.cardsRemaining() <= 0) {
			CardSettings.SetWinningIndex(0);
			EndGame();
		}
	}

	// Ends the game and springs up the result container
	public static void EndGame() { runResult = true; }

	// Ends the game and springs up the result container, and sets the winning index
	public static void EndGame(int winIndex) {
		CardSettings.SetWinningIndex(winIndex);
		runResult = true;
	}

	// Checks if the result container is currently active
	public static bool IfResultsRunning() { return runResult; }

	// Put the values for each players and the total rank of each one in a single string
	private void DisplayResultScreen()
	{
		// A 9999 inset stretches the background over the whole screen; OnGUI hides it again with a
		// zero-size rect at 9999, 9999.
		background.pixelInset = new Rect(0, 0, 9999, 9999);

		// Once the label reads NEXT ROUND, CONTINUE has already been clicked, so the overall title
		// replaces the round title.
		if(buttonLabel.Equals("NEXT ROUND")) {
			if(CardSettings.IsLastRound()) {
				text.text = "Final Result\n\n";
			} else {
				text.text = "Overall Result\n\n";
			}
		} else {
			if(CardSettings.IsLastRound()) {
				text.text = "Final Round Result\n\n";
			} else {
				text.text = ("Round " + CardSettings.GetCurrentRound() + " Result\n\n");
			}
		}

		// Ranking waits until Update has computed every player's result; until then only the title
		// shows.
		if(isComputationDone == true) {
            LadderizedRank();
        }
	}

	// Buttons in the Result screen
	private void Buttons()
	{
		if(runResult) {
			// This check runs on every GUI pass while results show, so EndAllRounds is called
			// repeatedly once noMoney reaches 2.
			if(noMoney >= 2) {
				buttonLabel = "Main Menu";
				CardSettings.EndAllRounds();
			}

			GUI.skin = skin;

			if(GUI.Button(new Rect(Adjust.setX(14f, 32f), Adjust.setY(12f, 16f), Adjust.setWidth(4.5f, 32f), Adjust.setHeight(1.55f, 18f)), buttonLabel)) {
				confirmSFX.Play();

				// The first click only relabels the button; a click on NEXT ROUND or Main Menu
				// leaves the scene.
				if(buttonLabel.Equals("NEXT ROUND") || buttonLabel.Equals("Main Menu") || noMoney >= 2) {
					if(CardSettings.IsLastRound()) {
						Application.LoadLevel("Main Menu");
					} else {
						// Deduct the player's betted money
						for (int i = 0; i < CardSettings.getNumberOfPlayer(); i++) {
							// Bets are deducted only when moving to another round, never after the
							// last one.
							CardSettings.deductPlayerBet(i);
						}
						CardSettings.NextRound();
						Application.LoadLevel("Game Scene 1");
					}
				} else {
					if(CardSettings.IsLastRound()) {
						buttonLabel = "Main Menu";
					} else {
						buttonLabel = "NEXT ROUND";
					}
				}
			}
		} else {
            GUI.skin = skin;
            if (GUI.Button(new Rect(Adjust.setX(25.0f, 32.0f), Adjust.setY(2.0f, 16.0f), Adjust.setWidth(4.5f, 32.0f), Adjust.setHeight(1.55f, 18.0f)), "QUIT GAME"))
            {
				confirmSFX.Play();
				Application.LoadLevel("Main Menu");
            }
        }
	}

	#region Ladderized Rank.
	/// <summary>
	/// Keys are strings, so ordering is textual and matches numeric order only once SetScoreList
	/// has padded the digits to equal width.
	/// </summary>
	private static string orderByPoints(ScoreModel c)
	{
		return c.points;
	}

	private static string orderByMoney(ScoreModel c)
	{
		return c.money;
	}
	#endregion
}
