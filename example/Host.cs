// The host's loop: runs the stand-in's frames for typed commands and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Common;

/// <summary>
/// Keeps no fields of its own: Start, Run and Screen all read and drive the static Engine, so every
/// Host shares one running scene.
/// </summary>
public class Host
{
    /// <summary>
    /// Clears the quit flag and the clock before loading, so a second Start does not inherit a quit
    /// or a late time from the last run.
    /// </summary>
    public string Start(string scene)
    {
        Engine.build = Scenes.Build;
        Engine.quit = false;
        Time.time = 0;
        Engine.Load(scene);
        Engine.Frame();
        return Screen();
    }

    // Runs one command: click LABEL, type FIELD TEXT, touch TEXT or wait SECONDS; returns the screen after it.
    public string Run(string command)
    {
        // Splits only at the first space: "type Name Ann Lee" gives the command "type" and the
        // argument "Name Ann Lee", and a bare "wait" gives an empty argument, which fails to
        // parse.
        string[] words = command.Trim().Split(new[] { ' ' }, 2);
        string argument = words.Length > 1 ? words[1] : string.Empty;
        string error;
        switch (words[0])
        {
            case "click": error = Click(argument); break;
            case "type": error = Type(argument); break;
            case "touch": error = Touch(argument); break;
            case "wait":
                float seconds;
                error = float.TryParse(argument, out seconds) ? null : "wait takes a number of seconds";
                // Seconds become whole frames by Engine.step, and Math.Round rounds halves to
                // even: with a step of 0.5, wait 1.25 gives 2.5 and runs 2 frames. A negative
                // number runs none.
                if (error == null) Frames((int)Math.Round(seconds / Engine.step));
                break;
            default: error = "commands: click LABEL, type FIELD TEXT, touch TEXT, wait SECONDS, quit"; break;
        }
        return (error == null ? string.Empty : "! " + error + "\n") + Screen();
    }

    private static void Frames(int count)
    {
        // Stops early once a frame sets Engine.quit, so a wait never runs past a quit.
        for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>
    /// Activity is checked only on objects; a Behaviour whose enabled is false is still found.
    /// </summary>
    private static IEnumerable<T> Find<T>() { return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()); }

    // The buttons on the screen: those drawn by OnGUI in the last frame, then the active UI buttons.
    private static List<string> Buttons() { return Engine.buttons.Concat(Find<Button>().Select(b => b.name)).ToList(); }

    // The one name that is the text, or else that holds it.
    private static T Pick<T>(IEnumerable<T> items, Func<T, string> name, string text, out string error)
    {
        // Exact, case-sensitive names win. With "Play" and "Play Again" on screen, "Play" picks
        // Play. "play" has no exact match, so it falls back to a case-insensitive substring test,
        // matches both and fails.
        List<T> found = items.Where(i => name(i) == text).ToList();
        if (found.Count == 0) found = items.Where(i => name(i).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        // Two equal exact names also fail, since the fallback runs only when nothing matches
        // exactly.
        error = found.Count == 1 ? null : (found.Count == 0 ? "nothing named " : "more than one name holds ") + "'" + text + "'";
        return found.Count == 1 ? found[0] : default(T);
    }

    private string Click(string label)
    {
        string error;
        // An OnGUI button and a UI button with the same name both appear in the list, so that name
        // gives the more-than-one error.
        string button = Pick(Buttons(), b => b, label, out error);
        if (error != null) return error;
        // A matching active UI button has its onClick listeners called directly; otherwise the
        // name goes to Engine.Press as an OnGUI button.
        Button uiButton = Find<Button>().FirstOrDefault(b => b.name == button);
        if (uiButton != null) uiButton.onClick.Invoke();
        else Engine.Press(button);
        Frames(2);
        return null;
    }

    private string Type(string argument)
    {
        // Only the first word names the field, so a field whose name holds a space can be reached
        // only by a one-word part of it.
        string[] words = argument.Split(new[] { ' ' }, 2);
        string error;
        InputField field = Pick(Find<InputField>(), f => f.name, words[0], out error);
        if (error != null) return error;
        // With no text after the name, the field is emptied. onEndEdit then gets the new text, and
        // isFocused is left as it was.
        field.text = words.Length > 1 ? words[1] : string.Empty;
        field.onEndEdit.Invoke(field.text);
        Frames(2);
        return null;
    }

    // Touches the card at a point on the screen where the ray meets that card first.
    private string Touch(string text)
    {
        string error;
        CardPosition card = Pick(Find<CardPosition>(), c => c.name, text, out error);
        if (error != null) return error;
        Camera camera = Camera.main;
        Bounds box = card.GetComponent<BoxCollider>().bounds;
        // Tries a 19 by 19 grid inside the box's x and y range at z 0, without its edges. For a
        // box from x 0 to 2, i from 1 to 19 gives x 0.1 to 1.9.
        for (int i = 1; i < 20; i++)
            for (int j = 1; j < 20; j++)
            {
                Vector3 point = camera.WorldToScreenPoint(new Vector3(box.min.x + (box.max.x - box.min.x) * i / 20, box.min.y + (box.max.y - box.min.y) * j / 20, 0));
                RaycastHit hit;
                // A point counts only when it is on the screen and the nearest box the ray meets
                // within 100 units is this card. A partly covered card is therefore touched where
                // it shows, and the first such point is clicked.
                if (point.x < 0 || point.y < 0 || point.x > UnityEngine.Screen.width || point.y > UnityEngine.Screen.height
                    || !Physics.Raycast(camera.ScreenPointToRay(point), out hit, 100) || hit.collider.gameObject != card.gameObject) continue;
                Input.Click(point);
                Frames(2);
                return null;
            }
        return card.name + " is not on the screen, or other cards cover it";
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Engine.scene + " ==\n");
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            // A GUIText wins over a Text on the same object; a null GUIText text falls through to
            // the Text.
            string text = o.GetComponent<GUIText>()?.text ?? o.GetComponent<Text>()?.text;
            if (!string.IsNullOrWhiteSpace(text)) screen.Append(text.Trim('\n') + "\n");
        }
        foreach (InputField field in Find<InputField>()) screen.Append(field.name + ": [" + field.text + "]" + (field.isFocused ? " (focused)" : string.Empty) + "\n");
        List<string> buttons = Buttons();
        if (buttons.Count > 0) screen.Append("buttons: " + string.Join(" ", buttons.Select(b => "[" + b + "]")) + "\n");

        // Only the first CardInHand found is read, and exactly three hands are listed from it;
        // with none, no hand lines appear.
        CardInHand hand = Find<CardInHand>().FirstOrDefault();
        List<CardPosition> cards = Find<CardPosition>().ToList();
        for (int i = 0; hand != null && i < 3; i++)
            screen.Append("P" + (i + 1) + " hand: " + string.Join(", ", hand.GetAllCardsInHand(i).Select(c => c.name)) + "\n");
        // Melded cards are grouped by player and group. Ordering by the tuple sorts by player,
        // then group. Players are shown counting from 1, group numbers as they are.
        foreach (var meld in cards.Where(c => c.isMelded).GroupBy(c => (c.getPlayerIndex(), c.getCardGroupNumber())).OrderBy(g => g.Key))
            screen.Append("P" + (meld.Key.Item1 + 1) + " meld " + meld.Key.Item2 + ": " + string.Join(", ", meld.Select(c => c.name)) + "\n");
        // A card both dumped and melded is listed only under its meld.
        List<CardPosition> discards = cards.Where(c => c.isDumped && !c.isMelded).ToList();
        if (discards.Count > 0) screen.Append("discard pile: " + string.Join(", ", discards.Select(c => c.name)) + "\n");
        if (BannerClient.IsShowing) screen.Append("[ banner ad ]\n");
        return screen.ToString();
    }
}
