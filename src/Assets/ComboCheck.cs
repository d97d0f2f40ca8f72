/*
 * Runs the turn buttons and card bookkeeping for a three-seat card game. OnGUI draws the turn
 * buttons (DRAW, the strategy toggle, DECK PILE, HAND MELD, DUMP MELD and DUMP) and applies their
 * effects. Update lays out every player's melded cards and the other players' hands again on each
 * frame. Callers feed in cards picked for a meld through buildCardCombo/removeCard and cards
 * picked for discard through setCardForDiscard; is3OfAKind, is4OfAKind and isStraight then test
 * the picked cards. A second path, ComputeMatchKindInHand and ComputeStraightFlushInHand followed
 * by CheckLastMeldOnHand and ResetComboCheckInHand, walks a hand card by card and records the
 * values of sets and runs for the Get... methods. Both paths share the single cardOrder and suit
 * lists, which each path clears when it finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using Table;

public class ComboCheck : MonoBehaviour {
	/// <summary>
	/// Per player index (0 to 2): the cards picked for the meld being built. Every combo test reads
	/// the current player's entry.
	/// </summary>
	private List<GameObject>[] cardsInTable;
	/// <summary>
	/// Per player: cards already melded onto the table. UpdateAllCardsOnTable lays them out by
	/// group number on each frame.
	/// </summary>
	private List<GameObject>[] cardsInTablePlaced;
	/// <summary>
	/// Per player: cards picked for discard. DUMP only acts when exactly one is picked.
	/// </summary>
	private List<GameObject>[] cardsInHand;
	/// <summary>
	/// Per player: cards that player dumped. Update moves the previous player's entries toward the
	/// current player's position.
	/// </summary>
	private List<GameObject>[] discardedCards;
	public CardInHand hand;
	public CardDistribute deck;
	public ComboDetector detector;
	public TouchGameObjectController controller;
	public AudioSource confirmSFX;
	public AudioSource cardSFX;
	/// <summary>
	/// Number of cards picked for discard. Incremented and decremented by
	/// setCardForDiscard/undoSetCardForDiscard, and reset to 0 after each dump or meld.
	/// </summary>
	public int toggleCount = 0;
	/// <summary>
	/// Sorting order handed to each dumped card. It is incremented before use, so every new dump
	/// renders above the earlier ones (first dump gets 4).
	/// </summary>
	private int order = 3;
	/// <summary>
	/// Per player: the next group (row) number for a new meld. It rises by one after each hand meld
	/// or dump-pile strategy meld.
	/// </summary>
	private int[] group;
	/// <summary>
	/// Per player, per group: the row's running x offset and its fixed y offset. Index is the
	/// card's group number, and x is reset to 0 after every layout pass.
	/// </summary>
	private List<CardPlacement>[] cardPos;
	private List<Row>[] cardRow;
	private Row row;
	/// <summary>
	/// Per player: y offset of the newest row. It grows by 0.55 per new row, so rows stack downward
	/// from the table position.
	/// </summary>
	private float[] maxY;
	/// <summary>
	/// Collider depth given to the next dumped card. It grows by 0.01 on each dump.
	/// </summary>
	private float scaleZ;
	private bool isCardDraw;
	private bool isPositionUpdating;
	private bool isStrategyMode;
	public Table.Table table;
	/// <summary>
	/// Position of the latest dumped card. It stays at (999, 999, 999) until the first dump.
	/// </summary>
	private Vector3 ddPos;
	private Rigidbody cardBody;
	private float distance;
	/// <summary>
	/// Counters indexed by player, used in buildCardCombo/removeCard and in HAND MELD to decide
	/// which placed cards are repositioned.
	/// </summary>
	private int[] taken, countTaken;
	/// <summary>
	/// Card values and suits in parallel, shared by all players. Selection code keeps one entry per
	/// picked card, and the hand scan keeps one per card in its current batch.
	/// </summary>
	private List<int> cardOrder;
	private List<string> suit;
	/// <summary>
	/// Per player: the current batch of the hand scan, one for runs and one for sets.
	/// </summary>
	private List<GameObject>[] cardForStraightCheck;
	private List<GameObject>[] cardForMatchCheck;
	private List<CardModel>[] cardDataFromStraightFlush;
	private List<CardModel>[] cardDataFromMatch;
	/// <summary>
	/// Per player: values recorded for completed runs and sets. The sets list caps each value at
	/// 10.
	/// </summary>
	private List<int>[] deductionSumFromStraight;
	private List<int>[] deductionSumFromKind;
	/// <summary>
	/// Number of cards in the current run batch (countS) and set batch (countK) of the hand scan.
	/// </summary>
	private int countS;
	private int countK;
	private int numberMatched;
	public GUIText currentPlayer;
	public bool showDebugLogForComboStatus;
	public bool showDebugLog;
	public GUISkin buttonSkin;
	public bool isComboValid, ready;
	/// <summary>
	/// Label of the strategy toggle button. It switches between "ENABLE STRATEGY" and "CANCEL"
	/// together with isStrategyMode.
	/// </summary>
	private string strategy = "ENABLE STRATEGY";
	public GameObject mainCamera;

	// SINGLEPLAYER
	private int turns;
	/// <summary>
	/// Gates the DRAW button together with turns &gt; 0, so a draw can't be claimed before the
	/// first dump of the game.
	/// </summary>
	private bool enableEndGameButton;
	// END

	// Use this for initialization
	void Start () {
		// Every per-player array is sized 3, one slot per seat, and each inner list is created
		// here so later indexing never meets null.
		toggleCount = 0;
		order = 3;
		isCardDraw = false;
		isPositionUpdating = false;
		isStrategyMode = false;
		ready = false;
		turns = 0;
		enableEndGameButton = true;
		cardForStraightCheck = new List<GameObject>[3];
		cardForMatchCheck = new List<GameObject>[3];
		deductionSumFromStraight = new List<int>[3];
		deductionSumFromKind = new List<int>[3];
		cardsInTable = new List<GameObject>[3];
		cardsInHand = new List<GameObject>[3];
		cardsInTablePlaced = new List<GameObject>[3];
		discardedCards = new List<GameObject>[3];
		taken = new int[3];
		countTaken = new int[3];
		group = new int[3];
		cardPos = new List<CardPlacement>[3];
		cardRow = new List<Row>[3];
		cardDataFromStraightFlush = new List<CardModel>[3];
		cardDataFromMatch = new List<CardModel>[3];
		maxY = new float[3];
		cardOrder = new List<int>();
		suit = new List<string>();

		for(int i = 0; i < 3; i++) {
			cardForStraightCheck[i] = new List<GameObject>();
			cardForMatchCheck[i] = new List<GameObject>();
			deductionSumFromStraight[i] = new List<int>();
			deductionSumFromKind[i] = new List<int>();
			cardsInTable[i] = new List<GameObject>();
			cardsInHand[i] = new List<GameObject>();
			cardsInTablePlaced[i] = new List<GameObject>();
			discardedCards[i] = new List<GameObject>();
			taken[i] = 0;
			countTaken[i] = 0;
			group[i] = 0;
			maxY[i] = 0f;
			cardPos[i] = new List<CardPlacement>();
			// Each player starts with one placement at (0,0), so group 0 has a row before any meld
			// adds more.
			CardPlacement cp = new CardPlacement();
			cp.x = 0f;
			cp.y = 0f;
			cardPos[i].Add(cp);
			cardDataFromStraightFlush[i] = new List<CardModel>();
			cardDataFromMatch[i] = new List<CardModel>();
			cardRow[i] = new List<Row>();
		}
		row = new Row();
		ddPos = new Vector3(999f, 999f, 999f);

		// Singleplayer will not trigger when its the first round. Otherwise, it should run.
		if(!CardSettings.IsFirstRound()) {
			// From the second round on, seats with no money left are marked out and the turn moves
			// on. Results.CheckResult runs after each seat is checked.
			for(int i = 0; i < 3; i++) {
				if(i == 0) {
					print("From the start...");
				}
				print("PLAYER " + (i+1) + " Money: " +  CardSettings.isThereMoneyLeft(i));
				if(!CardSettings.isThereMoneyLeft(i)) {
					hand.SetPlayerOut();
					Player.ChangePlayer();
				}
				Results.CheckResult();
			}
		}

		foreach(string s in suit) {
			print("All suits from start: " + s);
		}
		foreach(int o in cardOrder) {
			print("All numbers from start: " + o);
		}
	}

	// Update is called once per frame
	void Update () {
		// Once only one player is left, the game is ended on every frame before anything else
		// runs.
		if(CardInHand.IsOnePlayerLeftInTheGame()) {
			Results.EndGame();
		}
		try {
			// Keeps the previous player's dumped cards tied to the current player's position, with
			// y raised by 3. MissingReferenceException is caught for dumped cards that no longer
			// exist.
			foreach(GameObject g in discardedCards[Player.GetPrevPlayer()]) {
				// RESET X POSITION MANUALLY
				CardPosition[] cp = g.GetComponents<CardPosition>();
				cp[0].setX(deck.playerPosition[Player.GetCurrentPlayer()].transform.position.x);
				cp[0].setY(deck.playerPosition[Player.GetCurrentPlayer()].transform.position.y + 3f);
			}
		} catch (MissingReferenceException) {
			if(showDebugLog) {
				print("[ Combo Check ] --> Empty card from discarded pile deck.");
			}
		}
		// The layout passes rebuild positions from scratch on each frame, so they have to keep
		// running for moved cards to settle into their rows.
		if(!isPositionUpdating) {
			UpdateAllCardsOnTable();
			UpdateAllCardsOnHand();
		}
	}

	/// <summary>
	/// Shows the current player and their money whenever no results screen is up. The buttons only
	/// appear once betting has finished. Before a draw (and with no valid detector state) the
	/// choices are DRAW, the strategy toggle, DECK PILE and a strategy meld using the dump card.
	/// After a draw the choices are the strategy toggle, HAND MELD and DUMP.
	/// </summary>
	void OnGUI()
	{
		if (!Results.IfResultsRunning()) {
			currentPlayer.text = "Current Player: " + (Player.GetCurrentPlayer() + 1) + "\nMoney: " + CardSettings.getPlayerMoney(Player.GetCurrentPlayer());	
		}
		if(!Results.IfResultsRunning() && Bet.IsBettingFinished()) 
		{
			if(!isCardDraw && !detector.isValid()) {
				// DRAW ends the game with outcome 2 and marks the current player as the drawer. It
				// is offered only to a player who has a first meld and may draw, and only after at
				// least one dump.
				if (Player.GotFirstMeld (Player.GetCurrentPlayer ()) && Player.CanDraw ()) {
					GUI.skin = buttonSkin;
					if (turns > 0 && enableEndGameButton) {
						if (GUI.Button (new Rect (Adjust.setX (26f, 32f), Adjust.setY (8f, 16f), Adjust.setWidth (4f, 32f), Adjust.setHeight (1.25f, 18f)), "DRAW")) {
							confirmSFX.Play();
							CardSettings.SetDrawer (true, Player.GetCurrentPlayer ());
							Results.EndGame (2);
						}
					}
				}
				GUI.skin = buttonSkin;
				if (GUI.Button (new Rect (Adjust.setX (26f, 32f), Adjust.setY (10f, 16f), Adjust.setWidth (4f, 32f), Adjust.setHeight (1.25f, 18f)), strategy)) {
					int j = cardsInTable [Player.GetCurrentPlayer ()].ToArray ().Length;
					int i = 0;
					// Every pass reads element 0, so the loop only walks the whole list if each
					// UntoggleCard call takes that card out of cardsInTable, as removeCard does.
					// The shared cardOrder/suit lists and toggleCount are then cleared, whatever
					// was picked.
					for (int t = 0; t < j; t++) {
						i++;
						CardPosition[] cp = cardsInTable [Player.GetCurrentPlayer ()] [0].GetComponents<CardPosition> ();
						string name = cardsInTable [Player.GetCurrentPlayer ()] [0].name;
						cp [0].UntoggleCard ();
						print ("Success Undo: " + i + " | " + name);
					}
					suit.Clear ();
					cardOrder.Clear ();
					toggleCount = 0;

					if (isStrategyMode) {
						strategy = "ENABLE STRATEGY";
						isStrategyMode = false;
					} else if (!isStrategyMode) {
						strategy = "CANCEL";
						isStrategyMode = true;
					}

					// The toggle flips the strategy flag here and also notifies the controller, so
					// both sides stay in step.
					controller.ToggleFlag ();
				}
				if (!isStrategyMode) {
					GUI.skin = buttonSkin;
					if (GUI.Button (new Rect (Adjust.setX (26f, 32f), Adjust.setY (12f, 16f), Adjust.setWidth (4f, 32f), Adjust.setHeight (1.25f, 18f)), "DECK PILE")) {
						try {
							cardSFX.Play ();
							// A successful draw sets isCardDraw, which switches the next frames to
							// the post-draw branch. If DrawFromDeck throws, the flag is left
							// unset.
							deck.DrawFromDeck ();
							isCardDraw = true;
							Player.ResetMeldCount ();
						} catch (UnityException e) {
							print (e.StackTrace);
						}
					}
				}
				// In strategy mode after the dump card has been picked, the picked cards must
				// already form a set or a run before DUMP MELD appears. PerformMeldStrategy(true)
				// then places them in a new row.
				if (isStrategyMode && controller.IsPlayerPickedDumpedCard()) {
					if ((is3OfAKind () || is4OfAKind () || isStraight ()) && controller.IsCardToggled ()) {
						GUI.skin = buttonSkin;
						if (GUI.Button (new Rect (Adjust.setX (26f, 32f), Adjust.setY (14f, 16f), Adjust.setWidth (4f, 32f), Adjust.setHeight (1.25f, 18f)), "DUMP MELD")) {
							print ("STRATEGY MODE: " + isStrategyMode);
							print ("PLAYER PICKED A DUMPED CARD: " + controller.IsPlayerPickedDumpedCard());
							cardSFX.Play ();
							PerformMeldStrategy (true);
						}
					} else {
						print ("STRATEGY MODE: Pending...");
					}
				}
			} else if (!Results.IfResultsRunning()) {
				// Post-draw branch. It is reached after a draw, or when the detector reports a
				// valid state before one.
				GUI.skin = buttonSkin;
				if (GUI.Button (new Rect (Adjust.setX (26f, 32f), Adjust.setY (10f, 16f), Adjust.setWidth (4f, 32f), Adjust.setHeight (1.25f, 18f)), strategy)) {
					int j = cardsInTable [Player.GetCurrentPlayer ()].ToArray ().Length;
					int i = 0;
					for (int t = 0; t < j; t++) {
						i++;
						CardPosition[] cp = cardsInTable [Player.GetCurrentPlayer ()] [0].GetComponents<CardPosition> ();
						string name = cardsInTable [Player.GetCurrentPlayer ()] [0].name;
						cp [0].UntoggleCard ();
						print ("Success: " + i + " | " + name);
					}
					suit.Clear ();
					cardOrder.Clear ();
					toggleCount = 0;

					if (isStrategyMode) {
						strategy = "ENABLE STRATEGY";
						isStrategyMode = false;
					} else if (!isStrategyMode) {
						strategy = "CANCEL";
						isStrategyMode = true;
					}

					controller.ToggleFlag ();
				}
				// HAND MELD is offered only when the picked cards form a set of 3, a set of 4 or a
				// run, and the controller reports a toggled card.
				if (is3OfAKind () || is4OfAKind () || isStraight ()) {
					if (controller.IsCardToggled ()) {
						GUI.skin = buttonSkin;
						if (GUI.Button (new Rect (Adjust.setX (26f, 32f), Adjust.setY (14f, 16f), Adjust.setWidth (4f, 32f), Adjust.setHeight (1.25f, 18f)), "HAND MELD")) {
							cardSFX.Play ();
							if (isStrategyMode) {
								Player.DisableDraw (ComboDetector.GetPlayerIndex ());
							}
							if (isStrategyMode) {
								PerformMeldStrategy (false);
							} else {
								// Normal meld: the picked cards move from the hand to the player's
								// placed list, and each one lowers the deck count.
								foreach (GameObject g in cardsInTable[Player.GetCurrentPlayer()]) {
									cardsInTablePlaced [Player.GetCurrentPlayer ()].Add (g);
									hand.RemoveCard (Player.GetCurrentPlayer (), g);
									deck.DeductCardCount (); // DECK
								}

								// Lays out the placed cards row by row. A card in group g goes to
								// table x plus row g's running x, and to table y minus row g's y.
								// Each card then pushes that row's x on by 0.59. For example, the
								// third card of group 1 sits at x + 1.18, y − 0.55.
								int pos = 0;
								int posNum = 0;
								float ypos = 0f;
								print ("Remaining placements: " + cardPos.ToArray ().Count ());
								foreach (GameObject g in cardsInTablePlaced[Player.GetCurrentPlayer()]) {
									// VALIDATE YOUR OWN DUMP INDEX
									Player.Melded ();
									CardPosition[] cp = g.GetComponents<CardPosition> ();
									BoxCollider[] bc = g.GetComponents<BoxCollider> ();
									// Placed cards before index countTaken keep their position.
									// Only those after it are moved and get the melded collider
									// shape.
									if (pos >= countTaken [Player.GetCurrentPlayer ()]) {
										posNum = cp [0].getCardGroupNumber ();
										if (posNum < cardPos [Player.GetCurrentPlayer ()].ToArray ().Count ()) {
											ypos = cardPos [Player.GetCurrentPlayer ()] [posNum].y;
										}
										cp [0].transform.position = new Vector3 (table.pos [Player.GetCurrentPlayer ()].position.x + cardPos [Player.GetCurrentPlayer ()] [posNum].x, table.pos [Player.GetCurrentPlayer ()].position.y - ypos, table.pos [Player.GetCurrentPlayer ()].position.z);
										bc [0].center = new Vector3 (0f, 0.75f, 0f);
										bc [0].size = new Vector3 (1.4f, 0.5f, 0.05f);
									}
									cp [0].isMelded = true;
									distance = table.pos [Player.GetCurrentPlayer ()].position.z;
									cardPos [Player.GetCurrentPlayer ()] [posNum].x += 0.59f;
									pos++;
								}
								// The next meld's skip count comes from taken, which
								// buildCardCombo and removeCard adjust while cards are picked.
								countTaken [Player.GetCurrentPlayer ()] = taken [Player.GetCurrentPlayer ()];
								taken [Player.GetCurrentPlayer ()] = 0;
								// After the per-index removals, the Clear calls below empty the
								// selection lists and shared lists entirely.
								for (int i = 0; i < cardsInTable [Player.GetCurrentPlayer ()].Count; i++) {
									cardsInTable [Player.GetCurrentPlayer ()].RemoveAt (i);
									cardsInHand [Player.GetCurrentPlayer ()].RemoveAt (i);
									suit.RemoveAt (i);
									cardOrder.RemoveAt (i);
									toggleCount = 0;
								}
								cardsInTable [Player.GetCurrentPlayer ()].Clear ();
								cardsInHand [Player.GetCurrentPlayer ()].Clear ();
								suit.Clear ();
								cardOrder.Clear ();
								// Row x offsets go back to 0, so the next layout pass starts each
								// row at its left edge.
								for (int i = 0; i < cardPos [Player.GetCurrentPlayer ()].ToArray ().Count (); i++) {
									cardPos [Player.GetCurrentPlayer ()] [i].x = 0f;
								}
								// Opens a new row for the next meld: maxY grows by 0.55 and group
								// advances. After the first meld, for example, group 1 sits at y
								// 0.55 below the table. The same row object is added to cardRow
								// each time, and its card count is reset.
								cardRow [Player.GetCurrentPlayer ()].Add (row);
								row.numberOfCards = 0;
								CardPlacement cp2 = new CardPlacement ();
								maxY [Player.GetCurrentPlayer ()] += 0.55f;
								cp2.x = 0f;
								cp2.y = maxY [Player.GetCurrentPlayer ()];
								cardPos [Player.GetCurrentPlayer ()].Add (cp2);
								group [Player.GetCurrentPlayer ()]++;
							}
							// Renames every placed card from its suit, number and owner seat.
							foreach (GameObject g in cardsInTablePlaced[Player.GetCurrentPlayer()]) {
								CardPosition[] cp = g.GetComponents<CardPosition> ();
								g.name = cp [0].getSuit () + " of " + cp [0].getCardNumber () + " (" + (cp [0].getPlayerIndex () + 1) + "'s MELDED CARD)";
							}
							// A player who melds away their last card ends the game.
							if (hand.IsAllCardsGone ()) {
								print ("All cards of player " + (Player.GetCurrentPlayer () + 1) + "'s cards are gone due to melding.");
								Results.EndGame();
							}
						}
					}
				}
				GUI.skin = buttonSkin;
				// DUMP acts only with exactly one card picked. That card (index 0 of cardsInHand)
				// goes onto the next seat's dump position, gets the next sorting order and group
				// −1, and is removed from the hand.
				if (!isStrategyMode && GUI.Button (new Rect (Adjust.setX (26f, 32f), Adjust.setY (12f, 16f), Adjust.setWidth (4f, 32f), Adjust.setHeight (1.25f, 18f)), "DUMP")) {
					cardSFX.Play ();
					foreach (GameObject g in cardsInHand[Player.GetCurrentPlayer()]) {
						if (toggleCount == 1 && cardsInHand [Player.GetCurrentPlayer ()].IndexOf (g) == 0) {
							g.name += " / (DUMP PILE)";
							SpriteRenderer[] sr = g.GetComponents<SpriteRenderer> ();
							order++;
							sr [0].sortingOrder = order;
							CardPosition[] cp = g.GetComponents<CardPosition> ();
							cp [0].isDumped = true;
							cp [0].setCardGroupNumber (-1);
							// The dump spot is fixed relative to the next player's seat position:
							// 2 to the left and a fixed distance up.
							g.transform.position = new Vector3 (deck.playerPosition [Player.GetNextPlayer ()].transform.position.x - 2f, deck.playerPosition [Player.GetNextPlayer ()].transform.position.y + 8.633058f, deck.playerPosition [Player.GetNextPlayer ()].transform.position.z);
							ddPos = g.transform.position;
							cp [0].setEndPositionX (g.transform.position.x);
							cp [0].setEndPositionY (g.transform.position.y);
							BoxCollider[] bc = g.GetComponents<BoxCollider> ();
							// Each dump gets a slightly deeper collider than the one before, since
							// scaleZ grows by 0.01 per dump.
							bc [0].size = new Vector3 (bc [0].size.x, bc [0].size.y, scaleZ);
							scaleZ += 0.01f;
							discardedCards [Player.GetCurrentPlayer ()].Add (g);
							hand.RemoveCard (Player.GetCurrentPlayer (), g);
							detector.ValidReset ();
						}
					}

					// The turn ends here: the deck count drops, the discard pick is cleared, turns
					// rises (which unlocks DRAW), and play passes to the next player unless
					// results are showing.
					if (toggleCount == 1) {
						deck.DeductCardCount (); // BOARD
						for (int i = 0; i < cardsInHand [Player.GetCurrentPlayer ()].Count; i++) {
							cardsInHand [Player.GetCurrentPlayer ()].RemoveAt (i);
							suit.RemoveAt (i);
							cardOrder.RemoveAt (i);
						}
						if (hand.IsAllCardsGone ()) {
							// Running out of cards by dumping also ends the game, with the winning
							// index set to 1 first.
							CardSettings.SetWinningIndex (1); // You are the winner FAILSAFE
							Results.EndGame ();
						}
						cardsInTable [Player.GetCurrentPlayer ()].Clear ();
						cardsInHand [Player.GetCurrentPlayer ()].Clear ();
						suit.Clear ();
						cardOrder.Clear ();
						toggleCount = 0;
						turns++;
						if (!Results.IfResultsRunning()) {
							Player.ChangePlayer ();
						}
						print ("NEXT PLAYER: " + (Player.GetCurrentPlayer () + 1));
						// A player who arrives with no money is marked out and skipped, unless
						// that would leave only one player.
						if (!CardSettings.isThereMoneyLeft (Player.GetCurrentPlayer ()) && !Results.IfResultsRunning()) {
							print("Is cards all gone? - " + hand.IsAllCardsGone() + " (PLAYER" + (Player.GetCurrentPlayer()+1) + ")");
							print("Is there money left? - " + CardSettings.isThereMoneyLeft(Player.GetCurrentPlayer()) + " (PLAYER" + (Player.GetCurrentPlayer()+1) + ")");
							if (!hand.IsPlayerOut ()) {
								hand.SetPlayerOut ();
							}
							if (!CardInHand.IsOnePlayerLeftInTheGame ()) {
								Player.ChangePlayer ();
							}
							print ("NEXT PLAYER due to OUT: " + (Player.GetCurrentPlayer () + 1));
						}
						// isCardDraw is cleared so the next player starts in the pre-draw branch.
						// The camera then moves to that player's seat height plus 3.
						Results.CheckResult ();
						isCardDraw = false;
						if (!Results.IfResultsRunning()) {
							// SWITCH CAMERA VIEW TO THE NEXT 
							mainCamera.transform.position = new Vector3 (mainCamera.transform.position.x, deck.playerPosition [Player.GetCurrentPlayer ()].transform.position.y + 3f, mainCamera.transform.position.z);
						}
					} else {
						print ("Please select only 1 card to discard from pile.");
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds a picked card to the current player's meld selection and appends its number and suit to
	/// the shared lists. In normal mode, picking a card that isn't melded stamps the current group
	/// number on every picked card. cardOrder is then rewritten from the selection in order, so its
	/// indices follow cardsInTable.
	/// </summary>
	public void buildCardCombo (GameObject card)
	{
		print ("Commencing adding 1 card...");
		int i = 0;
		CardPosition[] cp = card.GetComponents<CardPosition> ();
		row.numberOfCards++;
		cardsInTable [Player.GetCurrentPlayer()].Add (card);
		// Only cards not yet melded count toward taken, which is indexed by the next player's
		// seat.
		if(!cp [0].isMelded) {
			taken [Player.GetNextPlayer()]++;
		}
		cardOrder.Add (cp [0].getCardNumber ());
		suit.Add (cp [0].getSuit ());
		print ("All cards chosen by Player:" + (Player.GetCurrentPlayer() + 1));
		// ---START GROUPING---
		foreach(GameObject g in cardsInTable[Player.GetCurrentPlayer()]) {
			CardPosition[] cardPos = g.GetComponents<CardPosition> ();
			if(!cp[0].isMelded && !isStrategyMode) {
				cardPos [0].setCardGroupNumber(group[Player.GetCurrentPlayer()]);
			}
			print("Card " + cardPos[0].getCardNumber() + " of " + cardPos[0].getSuit());
			// This writes raw card numbers, so face cards read as 10 here until isStraight maps
			// them to 11–13.
			cardOrder[i] = cardPos[0].getCardNumber();
			i++;
		}
		// ---END GROUPING---
		print("\n\nSUIT CHECK:");
		foreach(string s in suit) {
			print("All suits after adding: " + s);
		}
		print("\n\nNUMBER CHECK:");
		foreach(int o in cardOrder) {
			print("All numbers after adding: " + o);
		}
		print("\n\n");
	}

	/// <summary>
	/// Undoes buildCardCombo for one card. cardOrder loses its last entry rather than this card's
	/// own value, and isStraight later rewrites the remaining entries from cardsInTable.
	/// suit.Remove drops the first equal suit string, which is enough because suits are compared
	/// only as strings.
	/// </summary>
	public void removeCard (GameObject card)
	{
		print ("Removing " + card.name + "...");		
		CardPosition[] cp = card.GetComponents<CardPosition> ();
		row.numberOfCards--;
		cardsInTable [Player.GetCurrentPlayer()].Remove (card);
		if (!cp [0].isMelded) {
			taken [Player.GetNextPlayer()]--;
		}
		if (cardOrder.Count > cardsInTable [Player.GetCurrentPlayer()].Count) cardOrder.RemoveAt (cardOrder.Count - 1);
		suit.Remove (cp [0].getSuit ());
		print ("All cards chosen by Player after removing 1 card:" + (Player.GetCurrentPlayer() + 1));
		// ---START GROUPING---
		foreach(GameObject g in cardsInTable[Player.GetCurrentPlayer()]) {
			CardPosition[] cardPos = g.GetComponents<CardPosition> ();
			if(!cp[0].isMelded && !isStrategyMode) {
				cardPos [0].setCardGroupNumber(group[Player.GetCurrentPlayer()]);
			}
			print("Card " + cardPos[0].getCardNumber() + " of " + cardPos[0].getSuit());
		}
		// ---END GROUPING---
		print("\n\nSUIT CHECK:");
		foreach(string s in suit) {
			print("All suits after removing: " + s);
		}
		print("\n\nNUMBER CHECK:");
		foreach(int o in cardOrder) {
			print("All numbers after removing: " + o);
		}
		print("\n\n");
	}

	/// <summary>
	/// Records one card as picked for discard. DUMP later requires toggleCount to be exactly 1.
	/// </summary>
	public void setCardForDiscard (GameObject card)
	{
		cardsInHand [Player.GetCurrentPlayer()].Add (card);
		toggleCount++;
	}

	public void undoSetCardForDiscard (GameObject card)
	{
		cardsInHand [Player.GetCurrentPlayer()].Remove (card);
		toggleCount--;
	}
		
	/// <summary>
	/// True only when exactly three cards are picked and all have the same value. Cards reported as
	/// 10 are told apart by cardType: King 13, Queen 12, Jack 11, Number 10. So a Jack and a ten
	/// don't match, while three Kings (13, 13, 13) do. A 10 whose cardType holds none of these
	/// words keeps 0.
	/// </summary>
	public bool is3OfAKind ()
	{
		int i = 0;
		int[] j = new int[3];
		for (int a = 0; a < 3; a++) {
			j [a] = 0;
		}
		foreach (GameObject g in cardsInTable[Player.GetCurrentPlayer()]) {
			i++;
			CardPosition[] cp = g.GetComponents<CardPosition> ();
			// Only the first three values are stored, but i keeps counting. A fourth card
			// therefore makes i 4 and the result false.
			if (i - 1 < j.Length) {
				if (cp [0].getCardNumber () == 10) {
					if (cp [0].cardType.Contains ("King")) {
						j [i - 1] = 13;
					} else if (cp [0].cardType.Contains ("Queen")) {
						j [i - 1] = 12;
					} else if (cp [0].cardType.Contains ("Jack")) {
						j [i - 1] = 11;	
					} else if (cp [0].cardType.Contains ("Number")) {
						j [i - 1] = 10;
					}
				} else {
					j [i - 1] = cp [0].getCardNumber ();
				}
			}
		}
		if (i == 3) {
			if (j [0] == j [1] && j [1] == j [2]) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Same test as is3OfAKind, but for exactly four picked cards of one value.
	/// </summary>
	public bool is4OfAKind ()
	{
		int i = 0;
		int[] j = new int[4];
		for (int a = 0; a < 4; a++) {
			j [a] = 0;
		}
		foreach (GameObject g in cardsInTable[Player.GetCurrentPlayer()]) {
			i++;
			CardPosition[] cp = g.GetComponents<CardPosition> ();
			if (i - 1 < j.Length) {
				if (cp [0].getCardNumber () == 10) {
					if (cp [0].cardType.Contains ("King")) {
						j [i - 1] = 13;
					} else if (cp [0].cardType.Contains ("Queen")) {
						j [i - 1] = 12;
					} else if (cp [0].cardType.Contains ("Jack")) {
						j [i - 1] = 11;	
					} else if (cp [0].cardType.Contains ("Number")) {
						j [i - 1] = 10;
					}
				} else {
					j [i - 1] = cp [0].getCardNumber ();
				}
			}
		}
		if (i == 4) {
			if (j [0] == j [1] && j [1] == j [2] && j [2] == j [3]) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Tests whether the picked cards form a run of one suit. Suits are read from cardsInTable in
	/// order, and the check holds only if every suit is non-empty and equal to the first. One
	/// mismatch keeps it false for the rest of the loop. Values are mapped (faces to 11–13) back
	/// into cardOrder, then sorted if a card is toggled.
	/// </summary>
	public bool isStraight ()
	{
		if(showDebugLogForComboStatus) {
			print ("[ COMBO CHECK ] --> Detecting straight flush...");
		}
		int i = 1;
		int[] j = null;
		string[] k = null;
		bool[] l1 = null;
		bool isCheckedComboValid = true;
		bool isCheckedComboByValue = false;
		// FOR SUIT CHECK
		foreach (int x in cardOrder) {
			// i ends as the cardOrder count plus 1. k gets one slot per entry, and the later j
			// array gets one extra slot that stays 0.
			i++;
		}
		k = new string[i-1];
		int c = 0;
		int p = 0;
		int cardValue = 0;
		// Entries of k beyond the number of picked cards stay null, which fails the suit check.
		foreach (GameObject g in cardsInTable[Player.GetCurrentPlayer()]) {
			CardPosition[] cardPos = g.GetComponents<CardPosition> ();
			if(c < k.Length) {
				k [c] = cardPos [0].getSuit ();
			}
			cardValue = cardPos [0].getCardNumber ();
			c++;
			if(c - 1 >= 0 && c - 1 < k.Length){  
				// IF THERE IS A 10, CHECK. IF IT CONTAINS 
				if(cardPos[0].getCardNumber() == 10) {
					if(cardPos[0].cardType.Contains("King")){
						cardOrder[c-1] = 13;
					} else if(cardPos[0].cardType.Contains("Queen")) {
						cardOrder[c-1] = 12;
					} else if(cardPos[0].cardType.Contains("Jack")) {
						cardOrder[c-1] = 11;	
					} else if(cardPos[0].cardType.Contains("Number")) {
						cardOrder[c-1] = 10;
					} 
				} else {
					cardOrder[c-1] = cardPos[0].getCardNumber();
				}
			}
			if(showDebugLogForComboStatus) {
				print("[ FACE CARD UPDATE ] \nBefore: " + cardPos [0].cardType + " " + cardValue + " | After: " + cardPos [0].cardType + " " + cardOrder[c-1]);
			}
		}
		for(int m = 0; m < k.Length; m++) {	
			if(k[m] != string.Empty && k[m] != null) {
				if(m > 0 && k[m] != k[0] ) {
					if(m != k.Length && p < 300) {
						if(showDebugLogForComboStatus) {
							print ("[ COMBO CHECK - Straight Flush ] --> All suits mismatched. ([" + k[0] + " = " + k[m] + "] at index " + m + ")" );
						}
						isCheckedComboByValue = false;
					} else {
						if(showDebugLogForComboStatus) {
							print ("[ COMBO CHECK - Straight Flush ] --> End of the line.");
						}
					}
				} else {
					if(showDebugLogForComboStatus) {
						print ("[ COMBO CHECK - Straight Flush ] --> All suits matched. ([" + k[0] + " = " + k[m] + "] at index " + m + ")" );
					}
					isCheckedComboByValue = (m == 0 || isCheckedComboByValue);
					p++;
				}
			} else {
				isCheckedComboByValue = false;
			}
		}
		if (controller.IsCardToggled ()) {
			cardOrder.Sort ();	
		}

		// Step test: l1[n] is true when the next sorted value is exactly one higher. The final
		// comparison is always against j's extra trailing 0, so it counts as true.
		j = new int[i];
		l1 = new bool[i-1];
		i = 0;
		int r = 0; // VALID STRAIGHT-STYLE
		foreach (int leftNumber in cardOrder) {
			if(showDebugLogForComboStatus) {
				print ("Number " + leftNumber);
			}
			j [i] = leftNumber;
			i++;
		}
		// Worked example for picks 5, 6, 7 of one suit: 6−5 and 7−6 are steps, and the trailing 0
		// adds a third true. r is 3, so the run is accepted. Picks 5, 6 give r = 2 and are
		// rejected. Picks 5, 7, 8 fail at the first gap.
		for (int n = 0; n < i; n++) {
			if(showDebugLogForComboStatus) {
				print ("1 ?= " + j [n + 1] + " - " + j [n]);
			}
			if (j [n + 1] - j [n] == 1) {
				l1 [n] = true;
			} else if(j[n+1] == 0) {
				l1 [n] = true;
			} else {
				l1 [n] = false;
			}
		}
		// r counts true steps only until the first false one. After a false step,
		// isCheckedComboValid stays false.
		for(int o = 0; o < l1.Length; o++) {
			if(o != l1.Length) {
				if(l1[o] == true && isCheckedComboValid == true) {
					r++;
					if(showDebugLogForComboStatus) {
						print ("[ COMBO CHECK - Straight Flush ] --> Combo valid. INDEX " + o + " - " + isCheckedComboValid);
					}
				} else {
					isCheckedComboValid = false;
					if(showDebugLogForComboStatus) {
						print ("[ COMBO CHECK - Straight Flush ] --> Combo invalid. INDEX " + o + " - " + isCheckedComboValid);
					}
				}
			}
		}

		if(isCheckedComboValid==true && isCheckedComboByValue == true && r>=3) {
			if(showDebugLogForComboStatus) {
				print ("[ COMBO CHECK - Straight Flush ] --> Combo complete.");
			}
			return true;
		} else {
			if(showDebugLogForComboStatus) {
				print ("[ COMBO CHECK - Straight Flush ] --> Combo incomplete.");
			}
			return false;
		}
	}

	/// <summary>
	/// One step of the hand scan for sets. The incoming card joins the batch, its face value is
	/// computed, and it is compared with the last value in cardOrder (lastElement is taken before
	/// the append at the end). Example with values 5, 5, 5, 8: when 8 arrives, countK is 4 and
	/// differs from 5, so the three 5s are recorded, dropped from the front, and the batch restarts
	/// with the 8.
	/// </summary>
	public void ComputeMatchKindInHand (int playerIndex, GameObject card)
	{
		cardForMatchCheck [playerIndex].Add (card);
		countK++;
		CardPosition[] cp = card.GetComponents<CardPosition> ();
		CardModel cm = new CardModel ();
		int lastElement = cardOrder.ToArray ().Length - 1;
		int faceCard = 0;
		// The value comes from the incoming card (cp), not from g, so the result is the new card's
		// value.
		foreach (GameObject g in cardForMatchCheck[playerIndex]) {
			if(cp[0].getCardNumber() == 10) {
				if(cp[0].cardType.Contains("King")){
					faceCard = 13;
				} else if(cp[0].cardType.Contains("Queen")) {
					faceCard = 12;
				} else if(cp[0].cardType.Contains("Jack")) {
					faceCard = 11;	
				} else if(cp[0].cardType.Contains("Number")) {
					faceCard = 10;
				}
			} else {
				faceCard = cp [0].getCardNumber ();
			}
		}
		if(countK > 1 && cardOrder.Any()) {
			// *** COMPUTE IF THERE ARE 3-6 CARDS
			if(countK >= 3) {
				// A mismatch at countK 3 means only two cards matched. They are discarded without
				// being recorded, and countK returns to 1.
				int u = countK;
				if(cardOrder[lastElement] != faceCard && countK == 3) {
					for(int d = 0; d < u-1; d++) {
						cardOrder.RemoveAt(0);
						suit.RemoveAt(0);
						cardForMatchCheck[playerIndex].RemoveAt(0);
						countK--;
						numberMatched = 0;
					}
				} else if(cardOrder[lastElement] != faceCard && countK >= 4) {
					// A mismatch at countK 4 or more means the earlier countK−1 cards formed a
					// set. Each is recorded, capped at 10 (a King counts 10), and then removed
					// from the front.
					numberMatched = 1;
					for(int d = 0; d < u-1; d++) {
						if(d < cardOrder.ToArray().Length) {
							deductionSumFromKind [playerIndex].Add (System.Math.Min (cardOrder [d], 10));
							cm = new CardModel ();
							cm.number = cardOrder [d];
							cm.suit = suit [d];
							cardDataFromMatch [playerIndex].Add (cm);
							numberMatched++;
						}
					}
					for(int d = 0; d < u-1; d++) {
						cardOrder.RemoveAt(0);
						suit.RemoveAt(0);
						cardForMatchCheck[playerIndex].RemoveAt(0);
						countK--;
					}
				} else if(countK > 4) {
					// A fifth card that matches records the entries still in cardOrder, removes
					// the batch from the front of the lists, and sets countK to 0.
					numberMatched = 1;
					for(int d = 0; d < u; d++) {
						if(d < cardOrder.ToArray().Length) {
							deductionSumFromKind [playerIndex].Add (System.Math.Min (cardOrder [d], 10));
							cm = new CardModel ();
							cm.number = cardOrder [d];
							cm.suit = suit [d];
							cardDataFromMatch [playerIndex].Add (cm);
						}
					}
					for(int d = 0; d < u; d++) {
						cardOrder.RemoveAt(0);
						suit.RemoveAt(0);
						cardForMatchCheck[playerIndex].RemoveAt(0);
					}
					countK = 0;
				}
			} else {
				// EXECUTE LOSING CHECK
				// IF THE SECOND CARD IS NOT THE SAME AS THE FIRST, RESET!
				if(cardOrder[lastElement] != faceCard) {
					// With two cards, a mismatch drops the older card so the new one starts a
					// fresh batch.
					numberMatched = 0;
					int u = cardForMatchCheck [playerIndex].ToArray ().Length - 1;
					for (int d = 0; d < u; d++) {
						cardForMatchCheck [playerIndex].RemoveAt (0);
						if (cardOrder.Any ()) {
							cardOrder.RemoveAt (0);
						}
						if (suit.Any ()) {
							suit.RemoveAt (0);
						}
						countK--;
					}
				}
			}
		} else {
			print ("[ COMBO CHECK ] --> Temp list is empty yet for 3/4 kind. (" + cardOrder.Any () + ")");
		}
		// The new card's value and suit are always appended, so they become the next comparison
		// point.
		cardOrder.Add(faceCard);
		suit.Add(cp[0].getSuit());
	}

	/// <summary>
	/// One step of the hand scan for runs of one suit. Example: hearts 4 then spades 5 gives a
	/// mismatch at countS 2, so the 4's entries and recorded values are undone, countS falls to 1,
	/// and the 5 starts a new batch. Hearts 4, 5, 6 instead reaches countS 3, and checkStraight
	/// confirms it. Cards are recorded while countS is under 3, and checkStraight records from the
	/// third on.
	/// </summary>
	public void ComputeStraightFlushInHand (int playerIndex, GameObject card)
	{
		cardForStraightCheck [playerIndex].Add (card);
		countS++;
		CardPosition[] cp = card.GetComponents<CardPosition> ();
		CardModel cm = new CardModel ();
		// lastElement is the previous card's index, taken before this card's suit and value are
		// appended.
		int lastElement = suit.ToArray ().Length - 1;
		int faceCard = 0;
		// The loop ends on the last batch entry, the card just added, so faceCard holds its mapped
		// value.
		foreach (GameObject g in cardForStraightCheck[playerIndex]) {
			CardPosition[] cp1 = g.GetComponents<CardPosition> ();
			if(cp1[0].getCardNumber() == 10) {
				if(cp1[0].cardType.Contains("King")){
					faceCard = 13;
				} else if(cp1[0].cardType.Contains("Queen")) {
					faceCard = 12;
				} else if(cp1[0].cardType.Contains("Jack")) {
					faceCard = 11;	
				} else if(cp1[0].cardType.Contains("Number")) {
					faceCard = 10;
				}
			} else {
				faceCard = cp1 [0].getCardNumber ();
			}
		}
		if(countS > 1 && suit.Any()) {
			// COMPUTE IF THERE ARE 3-6 CARDS
			if(countS < 3 && (suit[lastElement] != cp[0].getSuit() || cardOrder[lastElement] != faceCard - 1)) {
				// Within the first two cards of a batch, the new card must share the previous
				// card's suit and be exactly one higher. Otherwise the previous card and its
				// recorded value and model are removed.
				print ("[ COMBO CHECK ] --> Suit mismatched within first 3 cards per batch! Undo previous move.");
				cardForStraightCheck[playerIndex].RemoveAt(lastElement);
				cardOrder.RemoveAt (lastElement);
				suit.RemoveAt (lastElement);
				deductionSumFromStraight [playerIndex].RemoveAt (deductionSumFromStraight [playerIndex].Count - 1);
				if (cardDataFromStraightFlush [playerIndex].ToArray ().Length > 0) {
					if (cardDataFromStraightFlush [playerIndex].ToArray ().Length == 1) {
						cardDataFromStraightFlush [playerIndex].RemoveAt (0);
					} else {
						cardDataFromStraightFlush [playerIndex].RemoveAt (cardDataFromStraightFlush [playerIndex].ToArray ().Length - 1);
					}
				} else {
					print ("There is nothing left to deduct list. (cardDataFromStraightFlush)");
				}
				countS--;
			}
		} else {
			print ("[ COMBO CHECK ] --> Temp list is empty yet. (" + suit.Any () + ")");
		}
		cardOrder.Add(faceCard);
		suit.Add(cp[0].getSuit());
		// COMPUTE IF THERE ARE 3-6 CARDS
		if(countS >= 3) {
			print ("[ COMBO CHECK ] --> Temp list is set. (" + suit.Any () + ")");
			checkStraight (playerIndex); 
		}
		// Below three cards the batch is only tentative. The raw number and the mapped model are
		// recorded here, and ResetComboCheckInHand or checkStraight removes them if no run forms.
		if(countS < 3) {
			deductionSumFromStraight [playerIndex].Add (cp [0].getCardNumber ());
			cm.number = faceCard;
			cm.suit = cp [0].getSuit ();
			cardDataFromStraightFlush [playerIndex].Add (cm);
		}
	}
	/// <summary>
	/// Returns the stored per-player list itself, so changes the caller makes are seen here.
	/// </summary>
	public List<int> GetTotalValueFromStraightFlush (int playerIndex)
	{
		return deductionSumFromStraight [playerIndex];
	}
	public List<int> GetTotalValueFromKind (int playerIndex)
	{
		return deductionSumFromKind[playerIndex];
	}
	private bool isComboMet ()
	{
		return true;
	}

	/// <summary>
	/// Adds the picked cards to the meld that ComboDetector points at, which may be another
	/// player's. Each card not yet melded takes the detector's group number and player index, joins
	/// that player's placed list, and gets the melded collider shape. Only cards that didn't come
	/// from the dump pile lower the deck count. Dump cards are resized instead.
	/// </summary>
	private void PerformMeldStrategy (bool setWithDumpCard)
	{
		// Drawing is disabled for the detector's player before any card moves.
		Player.DisableDraw (ComboDetector.GetPlayerIndex ());
		foreach (GameObject g in cardsInTable[Player.GetCurrentPlayer()]) {
			Player.Melded ();
			CardPosition[] cp = g.GetComponents<CardPosition> ();

			if (!cp [0].isMelded) {
				if (!cp [0].isDumped) deck.DeductCardCount (); // DECK
				if (cp [0].isDumped) {
					cp [0].ResizeDumpCard ();
				}
				cp [0].isDumped = false;
				cp [0].isMelded = true;
				cp [0].setCardGroupNumber (ComboDetector.GetGroupNumber ());
				cp [0].setPlayerIndex (ComboDetector.GetPlayerIndex ());
				cardRow [Player.GetCurrentPlayer ()].Add (row);
				cardsInTablePlaced [ComboDetector.GetPlayerIndex ()].Add (g);
				BoxCollider[] bc = g.GetComponents<BoxCollider> ();
				bc [0].center = new Vector3 (0f, 0.75f, 0f);
				bc [0].size = new Vector3 (1.4f, 0.5f, 0.05f);
			}
		}
		// Renames the target player's placed cards as strategy melds.
		foreach (GameObject g in cardsInTablePlaced[ComboDetector.GetPlayerIndex()]) {
			CardPosition[] cp = g.GetComponents<CardPosition> ();
			g.name = cp [0].getSuit () + " of " + cp [0].getCardNumber () + " (" + (cp [0].getPlayerIndex () + 1) + "'s STRATEGY MELDED CARD)";
		}
		// A meld made from the discard takes a row of its own
		if (setWithDumpCard) {
			maxY [ComboDetector.GetPlayerIndex ()] += 0.55f;
			CardPlacement cp2 = new CardPlacement ();
			cp2.y = maxY [ComboDetector.GetPlayerIndex ()];
			cardPos [ComboDetector.GetPlayerIndex ()].Add (cp2);
			group [ComboDetector.GetPlayerIndex ()]++;
		}
		// The selection, the discard picks and the shared lists are emptied. Discard picks are
		// also removed from the hand, where the i-- keeps the index in place while the list
		// shrinks.
		for (int i = 0; i < cardsInTable [Player.GetCurrentPlayer ()].Count; i++) {
			cardsInTable [Player.GetCurrentPlayer ()].RemoveAt (i);
			suit.RemoveAt (i);
			cardOrder.RemoveAt (i);
			toggleCount = 0;
		}
		for(int i = 0; i < cardsInHand [Player.GetCurrentPlayer ()].Count; i++) {
			hand.RemoveCard (Player.GetCurrentPlayer (), cardsInHand [Player.GetCurrentPlayer ()][i]);
			cardsInHand [Player.GetCurrentPlayer ()].RemoveAt (i--);
		}
		cardsInTable [Player.GetCurrentPlayer ()].Clear ();
		cardsInHand [Player.GetCurrentPlayer ()].Clear ();
		cardOrder.Clear ();
		suit.Clear ();

		// A player who melds away their last card ends the game.
		if (hand.IsAllCardsGone ()) {
			print ("All cards of player " + (Player.GetCurrentPlayer () + 1) + "'s cards are gone due to melding.");
			Results.EndGame();
		}

		strategy = "ENABLE STRATEGY";
		isStrategyMode = false;
		// Leaves strategy mode and sets isCardDraw, so the next frames show the post-draw buttons:
		// the turn still has to end with DUMP.
		isCardDraw = true;
	}

	/// <summary>
	/// Lays out the hands of the two players who are not on turn. Each card not yet melded is
	/// placed 0.59 further right from that player's seat x, with sorting orders counting up from 3,
	/// so later cards draw on top.
	/// </summary>
	private void UpdateAllCardsOnHand() {
		float z = 0f;
		int[] sortingOrder = new int[3];
		sortingOrder[0] = 3;
		sortingOrder[1] = 3;
		sortingOrder[2] = 3;

		for(int i = 0; i < 3; i++) {
			z = 0f;
			if(i != Player.GetCurrentPlayer()) {
				foreach(GameObject g in hand.GetAllCardsInHand(i)) {
					CardPosition[] cp = g.GetComponents<CardPosition> ();
					if (!cp [0].isMelded) {
						SpriteRenderer[] sr1 = g.GetComponents<SpriteRenderer> ();
						sr1 [0].sortingOrder = sortingOrder [i];
						sortingOrder [i]++;
						cp [0].setEndPositionX (deck.GetPlayerPosition (i).position.x + z);
						z += 0.59f;
					}
				}	
			}
		}
	}

	/// <summary>
	/// Places every player's melded cards on each frame by group row. Row g's running x grows by
	/// 0.59 per card, and y is table y minus row g's y. Because x accumulates, the offsets must go
	/// back to 0 after each pass, or cards would drift right on every frame.
	/// </summary>
	private void UpdateAllCardsOnTable() {
		float z = 0f;
		int num = 0;
		int[] sortingOrder = new int[3];
		sortingOrder[0] = 3;
		sortingOrder[1] = 3;
		sortingOrder[2] = 3;
		for(int j = 0; j < 3; j++) {
			cardsInTablePlaced [j].OrderBy (c => c.name);
			foreach (GameObject g in cardsInTablePlaced[j]) {
				CardPosition[] cp = g.GetComponents<CardPosition> ();
				// A card whose group number has no placement keeps the y from the previous card.
				num = cp [0].getCardGroupNumber ();
				if (num < cardPos [j].ToArray ().Count ()) {
					z = cardPos [j] [num].y;
				}
				SpriteRenderer[] sr1 = g.GetComponents<SpriteRenderer> ();
				cp [0].transform.position = new Vector3 (table.pos [j].position.x + cardPos [j] [num].x, table.pos [j].position.y - z, table.pos [j].position.z);
				sr1 [0].sortingOrder = sortingOrder [j];
				cardPos [j] [num].x += 0.59f;
				sortingOrder [j]++;
				// While strategy mode is on, melded cards get a kinematic, frozen, gravity-free
				// Rigidbody. When strategy mode is off, it is removed, unless the detector is
				// still reading.
				if(isStrategyMode && cp[0].isMelded) {					
					if(g.GetComponent<Rigidbody>() == null) {
						cardBody = g.AddComponent<Rigidbody> ();
						cardBody.mass = 0.0001f;
						cardBody.isKinematic = true;
						cardBody.useGravity = false;
						cardBody.constraints = RigidbodyConstraints.FreezeAll;
					}
				} else if(!isStrategyMode && cp[0].isMelded) {
					if(!ComboDetector.isReadingDetector()) {
						Destroy(g.GetComponent<Rigidbody>());
					}
					cardBody = null;
				}
			}
			// The reset runs only when the last card's group had a placement. This leaves the x
			// offsets ready for the next frame.
			if(num < cardPos [j].ToArray ().Count()) {
				for(int i = 0; i < cardPos [j].ToArray ().Count(); i++) {
					cardPos[j][i].x = 0f;
				}
			}
		}

	}

	/// <summary>
	/// Position of the latest dumped card, or (999, 999, 999) before any dump.
	/// </summary>
	public Vector3 ReturnPosition ()
	{
		return ddPos;
	}

	/// <summary>
	/// Confirms or rejects a run of three or more in the hand scan. It uses the same suit and step
	/// tests as isStraight, but reads cardForStraightCheck and always sorts. On success it records
	/// the newest card's raw number and its mapped value with the batch's last suit.
	/// </summary>
	private void checkStraight (int playerIndex)
	{
		if(showDebugLogForComboStatus) {
			print ("[ COMBO CHECK ] --> Detecting straight flush...");
		}
		int i = 1;
		int[] j = null;
		string[] k = null;
		bool[] l = null;
		bool isCheckedComboValid = true;
		bool isCheckedComboByValue = false;
		int faceCard = 0;
		string placeholder = string.Empty;
		// FOR SUIT CHECK
		foreach (int x in cardOrder) {
			i++;
		}
		k = new string[i-1];
		int c = 0;
		int m = 0;
		int cardValue = 0;
		foreach (GameObject g in cardForStraightCheck[playerIndex]) {
			CardPosition[] cardPos = g.GetComponents<CardPosition> ();
			if(c < k.Length) {
				k [c] = cardPos [0].getSuit ();
				placeholder = k [c];
			}
			cardValue = cardPos [0].getCardNumber ();
			if(c >= 0 && c < k.Length){  
				// IF THERE IS A 10, CHECK. IF IT CONTAINS 
				if(cardPos[0].getCardNumber() == 10) {
					if(cardPos[0].cardType.Contains("King")){
						cardOrder[c] = 13;
					} else if(cardPos[0].cardType.Contains("Queen")) {
						cardOrder[c] = 12;
					} else if(cardPos[0].cardType.Contains("Jack")) {
						cardOrder[c] = 11;	
					} else if(cardPos[0].cardType.Contains("Number")) {
						cardOrder[c] = 10;
					} 
				} else {
					cardOrder[c] = cardPos[0].getCardNumber();
				}
			}
			// faceCard ends as the mapped value of the newest card in the batch.
			faceCard = cardOrder [c]; // Assign
			c++;
			print("[ FACE CARD UPDATE ] \nBefore: " + cardPos [0].cardType + " " + cardValue + " | After: " + cardPos [0].cardType + " " + cardOrder[c-1]);
		}
		// Suit rule: every slot must be non-empty and equal to the first, or the run is rejected.
		for(int a = 0; a < k.Length; a++) {	
			if(k[a] != string.Empty && k[a] != null) {
				if(a > 0 && k[a] != k[0] ) {
					if(a != k.Length && m < 300) {
						print ("[ COMBO CHECK - Straight Flush ] --> All suits mismatched in hand. ([" + k[0] + " = " + k[a] + "] at index " + a + ")" );
						isCheckedComboByValue = false;
					} else {
						if(showDebugLogForComboStatus) {
							print ("[ COMBO CHECK - Straight Flush ] --> End of the line.");
						}
					}
				} else {
					print ("[ COMBO CHECK - Straight Flush ] --> All suits matched in hand. ([" + k[0] + " = " + k[a] + "] at index " + a + ")" );
					isCheckedComboByValue = (a == 0 || isCheckedComboByValue);
					m++;
				}
			} else {
				isCheckedComboByValue = false;
			}
		}

		cardOrder.Sort ();
		j = new int[i];
		l = new bool[i-1];
		i = 0;
		int r = 0; // VALID STRAIGHT-STYLE
		foreach (int leftNumber in cardOrder) {
			if(showDebugLogForComboStatus) {
				print ("Number " + leftNumber);
			}
			j [i] = leftNumber;
			i++;
		}
		// The last comparison uses j's trailing 0 and always counts as a step. Hearts 4, 5, 6, for
		// example, gives three true steps (r = 3).
		for (int o = 0; o < i; o++) {
			print ("1 ?= " + j [o + 1] + " - " + j [o]);
			if (j [o + 1] - j [o] == 1) {
				l [o] = true;
			} else if(j[o+1] == 0) {
				l [o] = true;
			} else {
				l [o] = false;
			}
		}
		for(int o = 0; o < l.Length; o++) {
			if(o != l.Length) {
				if(l[o] == true && isCheckedComboValid == true) {
					r++;
					if(showDebugLogForComboStatus) {
						print ("[ COMBO CHECK - Straight Flush ] --> Combo valid in hand. INDEX " + o + " - " + isCheckedComboValid);
					}
				} else {
					isCheckedComboValid = false;
					if(showDebugLogForComboStatus) {
						print ("[ COMBO CHECK - Straight Flush ] --> Combo invalid in hand. INDEX " + o + " - " + isCheckedComboValid);
					}
				}
			}
		}
		if(isCheckedComboValid==true && isCheckedComboByValue == true && r>=3) {
			print ("[ COMBO CHECK - Straight Flush ] --> Combo complete.");
			deductionSumFromStraight [playerIndex].Add (cardValue);
			CardModel cm = new CardModel ();
			cm.number = faceCard;
			cm.suit = placeholder;
			cardDataFromStraightFlush [playerIndex].Add (cm);
		} else {
			print ("[ COMBO CHECK - Straight Flush ] --> Combo incomplete.");
			// On failure the batch shrinks to the newest card alone and countS goes back to 1, so
			// the caller records that card as the start of a new batch.
			countS = 1;
			int u = cardForStraightCheck [playerIndex].ToArray ().Length - 1;
			// A three-card batch had its first two cards recorded tentatively by
			// ComputeStraightFlushInHand, so both records are removed. For longer batches (e.g.
			// hearts 4, 5, 6 then 9, u = 3), the earlier run stays recorded.
			if (u == 2) {
				int s = 2;
				for(int d = 0; d < s; d++) {
					deductionSumFromStraight [playerIndex].RemoveAt (deductionSumFromStraight [playerIndex].Count - 1);
					if (cardDataFromStraightFlush [playerIndex].ToArray ().Length == 2) {
						cardDataFromStraightFlush [playerIndex].RemoveAt (1);
					} else {
						cardDataFromStraightFlush [playerIndex].RemoveAt (cardDataFromStraightFlush [playerIndex].ToArray ().Length - 1);
					}
				}
			}
			for(int d = 0; d < u; d++) {
				cardForStraightCheck[playerIndex].RemoveAt(0);
				cardOrder.RemoveAt (0);
				suit.RemoveAt (0);
			}
			// After the front removals, index 0 is the newest card, and its mapped value is
			// written back.
			cardOrder [0] = faceCard;
		}
	}

	public void ResetComboCheckInHand (int playerIndex)
	{
		// An unfinished batch of one suit was no run
		for (int i = 0; i < countS && countS < 3; i++) {
			deductionSumFromStraight [playerIndex].RemoveAt (deductionSumFromStraight [playerIndex].Count - 1);
			cardDataFromStraightFlush [playerIndex].RemoveAt (cardDataFromStraightFlush [playerIndex].Count - 1);
		}
		// All counters and batches are cleared, and the shared cardOrder and suit lists are
		// emptied at the end, so the next scan starts from nothing.
		countS = 0;
		countK = 0;
		numberMatched = 0;
		int t = cardForStraightCheck [playerIndex].ToArray ().Length;
		int s = cardForMatchCheck [playerIndex].ToArray ().Length;
		for (int i = 0; i < t; i++) {
			print("COUNT STRAIGHT: "+i+" out of "+ t + " | " + cardForStraightCheck [playerIndex].ToArray ().Length + "-" + cardOrder.ToArray ().Length + "-" + suit.ToArray ().Length);
			// The counts are taken before removal, and each removal checks for an empty list
			// first.
			if (cardOrder.ToArray().Length > 0 && suit.ToArray ().Length > 0) { // SAVER FOR EMPTY LIST
				cardOrder.RemoveAt (0);
				suit.RemoveAt (0);
			}
			if (cardForStraightCheck [playerIndex].ToArray ().Length > 0) {
				cardForStraightCheck [playerIndex].RemoveAt (0);
			}
		}
		for (int i = 0; i < s; i++) {
			print ("COUNT MATCH: " + i + " out of " + s + " | " + cardForMatchCheck [playerIndex].ToArray ().Length + "-" + cardOrder.ToArray ().Length + "-" + suit.ToArray ().Length);
			if (cardOrder.ToArray ().Length > 0 && suit.ToArray ().Length > 0) { // SAVER FOR EMPTY LIST
				cardOrder.RemoveAt (0);
				suit.RemoveAt (0);
			}
			if (cardForMatchCheck [playerIndex].ToArray ().Length > 0) {
				cardForMatchCheck [playerIndex].RemoveAt (0);
			}
		}
		cardForStraightCheck [playerIndex].Clear ();
		cardForMatchCheck [playerIndex].Clear ();
		cardOrder.Clear ();
		suit.Clear ();
	}
	/// <summary>
	/// Records the scan's final set batch, which no later mismatch will flush. For example, a hand
	/// ending in three Queens (12) adds 10 three times to the set totals.
	/// </summary>
	public void CheckLastMeldOnHand (int playerIndex)
	{
		CardModel cm = new CardModel ();
		if(countK >= 3) {
			for(int a = 0; a < countK; a++) {
				deductionSumFromKind [playerIndex].Add (System.Math.Min (cardOrder [a], 10));
				cm = new CardModel ();
				cm.number = cardOrder [a];
				cm.suit = suit [a];
				cardDataFromMatch [playerIndex].Add (cm);
			}
		}
	}
	/// <summary>
	/// Returns the stored list itself, not a copy.
	/// </summary>
	public List<CardModel> GetListCardDataFromStraightFlush (int playerIndex)
	{
		return cardDataFromStraightFlush[playerIndex];
	}
	public List<CardModel> GetListCardDataFromMatch (int playerIndex)
	{
		return cardDataFromMatch[playerIndex];
	}
	/// <summary>
	/// z of the current player's table position, saved during the last normal HAND MELD.
	/// </summary>
	public float GetMeldedCardDistance ()
	{
		return distance;
	}

	public bool IsStrategyMode ()
	{
		return isStrategyMode;
	}
	public bool IsCardDraw ()
	{
		return isCardDraw;
	}
	/// <summary>
	/// Next group number for that player's meld rows.
	/// </summary>
	public int GetGroupNumber (int playerIndex)
	{
		return group [playerIndex];
	}
}
