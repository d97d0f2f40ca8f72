// The host's part: builds each scene in code as its .unity file would (GameObjects, components, inspector values, references).
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const string Splash = "Splash";

    /// <summary>
    /// Builds a scene from its name alone. A name that matches no case throws ArgumentException
    /// rather than loading an empty scene.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            // The Splash scene holds only this Transition. SplashLoadsMainMenuAfterThreeSeconds
            // checks that Main Menu replaces it once endTime has passed.
            case Splash: Add<Transition>("Transition").endTime = 3; break;
            case "Main Menu": MainMenu(); break;
            case "Game Scene 1": GameScene(); break;
            case "Test UI": TestUI(); break;
            default: throw new ArgumentException("No scene named " + name);
        }
    }

    /// <summary>
    /// The GameObject constructor already puts the object in the loaded scene, so anything made
    /// here runs in the frame loop. A null parent makes it a root object.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The label is the GameObject's name, which is also the text the tests' click commands use.
    /// </summary>
    private static void Button(string label, Transform parent, UnityEngine.Events.UnityAction onClick)
    {
        Add<Button>(label, parent).onClick.AddListener(onClick);
    }

    private static void MainMenu()
    {
        // CameraListener moves this camera to (999, 999, 999) once the scene runs, as
        // SatelliteCameraMovesOutOfView asserts.
        Add<Camera>("Satellite Camera").gameObject.AddComponent<CameraListener>();
        ButtonOnClickEvent events = Add<ButtonOnClickEvent>("Button Events");
        events.errorSFX = Add<AudioSource>("Error SFX");
        events.confirmSFX = Add<AudioSource>("Confirm SFX");

        MainMenuModel model = Add<MainMenuModel>("Main Menu Model");
        model.menuPanel = new GameObject("Menu Panel");
        model.loadingPanel = new GameObject("Loading Panel");
        // As a child of the loading panel, the text is active in the hierarchy only while that
        // panel is.
        Add<Text>("Loading Text", model.loadingPanel.transform).text = "LOADING...";
        // The panel stays hidden until START GAME activates it.
        model.loadingPanel.SetActive(false);
        Transform menu = model.menuPanel.transform;
        // All three fields are children of the menu panel, so they hide with it when MENU turns
        // the panel off.
        model.rounds = Add<InputField>("rounds", menu);
        model.startingMoney = Add<InputField>("startingMoney", menu);
        model.ante = Add<InputField>("ante", menu);
        model.ads = Add<BannerAds>("Banner Ads");
        model.ads.adUnitId = "main-menu-banner";

        Button("START GAME", menu, () => events.RunGameScreen(model));
        // The method group has no argument, so PLAY calls the parameterless RunGameScreen. It
        // reuses settings stored by an earlier START GAME.
        Button("PLAY", menu, events.RunGameScreen);
        Button("TEST FIELDS", menu, () => events.TestInputFieldTextValue(model));
        Button("QUIT", menu, events.QuitGame);
        // The only button with no parent, so it stays active after it has hidden the menu panel
        // and can bring the panel back.
        Button("MENU", null, () => events.ToggleMainMenu(model));
    }

    private static void TestUI()
    {
        Text output = Add<Text>("output");
        Add<InputField>("input").gameObject.AddComponent<TestUI>().output = output;
    }

    private static void GameScene()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.orthographicSize = 7;
        camera.transform.position = new Vector3(0, 3, -10);
        GameObject[] playerPosition = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            playerPosition[i] = new GameObject("Player " + (i + 1) + " Position");
            playerPosition[i].transform.position = new Vector3(-3, 20 * i, 0);
        }

        // Start order: the player and the deck before the dealer, the hand and the results before the combo check.
        Add<Player>("Player");
        // Engine.Frame runs Start in the order of Engine.objects, which is creation order, so
        // reordering these Add calls changes the start order.
        CardDeck deck = Add<CardDeck>("Card Deck");
        // With a finite deck, 52 − 37 dealt leaves 15 cards, and later turns can empty the pile.
        deck.enableInfiniteCards = false;
        CardDistribute distribute = Add<CardDistribute>("Card Distribute");
        CardInHand hand = Add<CardInHand>("Card In Hand");
        hand.enableDebugMode = true;
        hand.SortCardOrder = true;
        hand.cardText = Add<GUIText>("Card Text");
        Results results = Add<Results>("Results");
        Table.Table table = Add<Table.Table>("Table");
        ComboDetector detector = Add<ComboDetector>("Combo Detector");
        TouchGameObjectController controller = Add<TouchGameObjectController>("Touch Controller");
        Bet bet = Add<Bet>("Bet");
        ComboCheck check = Add<ComboCheck>("Combo Check");

        // Each prefab is given the ComboCheck, and Instantiate copies that reference into every
        // dealt card.
        deck.cardsToBeCopied = Cards(check);
        distribute.deck = deck;
        distribute.playerPosition = playerPosition;
        distribute.card = hand;
        distribute.mainCamera = camera.gameObject;
        distribute.cardSFX = Add<AudioSource>("Card SFX");
        distribute.enableStraightFlushTest = false;

        results.check = check;
        results.hand = hand;
        results.text = Add<GUIText>("Results Text");
        results.background = Add<GUITexture>("Results Background");
        results.skin = new GUISkin();
        results.confirmSFX = Add<AudioSource>("Results SFX");

        // There are three meld anchors, one per player.
        table.pos = new Transform[3];
        for (int i = 0; i < 3; i++) table.pos[i] = new GameObject("Meld Position " + (i + 1)).transform;
        table.cam = camera.transform;

        // The detector's box covers one meld row of one player where TouchGameObjectController puts it.
        BoxCollider detectorBox = detector.gameObject.AddComponent<BoxCollider>();
        detectorBox.isTrigger = true;
        // From centre x −3.5 and width 7.4, the box spans x −7.2 to 0.2. On y it spans 0.93 ±
        // 0.15, that is 0.78 to 1.08.
        detectorBox.center = new Vector3(-3.5f, 0.93f, 0);
        detectorBox.size = new Vector3(7.4f, 0.3f, 0.1f);
        detector.check = check;

        controller.status = Add<GUIText>("Touch Status");
        controller.cardInHand = hand;
        // This is the same array as table.pos, not a copy, so both components see the same three
        // transforms.
        controller.meldPosition = table.pos;
        controller.comboDetector = detector.gameObject;
        controller.check = check;
        controller.showDebugGui = true;

        bet.betSFX = Add<AudioSource>("Bet SFX");
        bet.buttonSkin = new GUISkin();
        bet.chipSkin = new GUISkin[] { new GUISkin(), new GUISkin(), new GUISkin(), new GUISkin(), new GUISkin() };
        bet.label = Add<GUIText>("Bet Label");

        check.hand = hand;
        // The check's deck field takes the CardDistribute, not the CardDeck.
        check.deck = distribute;
        check.detector = detector;
        check.controller = controller;
        check.confirmSFX = Add<AudioSource>("Confirm SFX");
        // This shares the distributor's AudioSource, so card sounds from both scripts add to one
        // timesPlayed count.
        check.cardSFX = distribute.cardSFX;
        check.table = table;
        check.currentPlayer = Add<GUIText>("Current Player Text");
        check.buttonSkin = bet.buttonSkin;
        check.mainCamera = camera.gameObject;
    }

    // The 52 card prefabs: assets, out of the scene, that run only as Instantiate copies.
    private static GameObject[] Cards(ComboCheck check)
    {
        string[] suits = { "Spades", "Hearts", "Clubs", "Diamonds" };
        string[] faces = { "Jack", "Queen", "King" };
        Sprite front = new Sprite { name = "Card Front" }, back = new Sprite { name = "Card Back" };
        GameObject[] cards = new GameObject[52];
        for (int i = 0; i < 52; i++)
        {
            // i runs over four suits of 13. For example, i = 24 gives suit index 1 (Hearts) and
            // number 24 % 13 + 1 = 12.
            int number = i % 13 + 1;
            cards[i] = new GameObject(suits[i / 13] + " " + number);
            // The constructor has just added the prefab to the scene. Removing it keeps it from
            // getting Start or Update.
            Engine.objects.Remove(cards[i]);
            cards[i].AddComponent<SpriteRenderer>();
            cards[i].AddComponent<BoxCollider>().size = new Vector3(1.4f, 1.9f, 0.01f);
            CardPosition card = cards[i].AddComponent<CardPosition>();
            // Face cards count 10: for a King, number 13 gives min(13, 10) = 10.
            card.cardNumber = Math.Min(number, 10);
            card.suit = suits[i / 13];
            // Number 11 maps to Jack, 12 to Queen and 13 to King, and the rest are "Number".
            card.cardType = number > 10 ? faces[number - 11] : "Number";
            card.check = check;
            // All 52 prefabs share one front sprite and one back sprite.
            card.cardFront = front;
            card.cardBack = back;
        }
        return cards;
    }
}
