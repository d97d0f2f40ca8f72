/*
 * Draws the betting panel with IMGUI while card distribution reports done and betting is not yet
 * complete. The chip buttons pick the step amount and pass it to CardSettings.updateMinimumBet.
 * RAISE and LOWER apply that amount to every player's bet at once. DONE deducts each player's bet
 * and sets the static completion flag, which hides the panel. Other code reads the flag through
 * IsBettingFinished and reopens betting through StartBetting.
 */
using UnityEngine;

public class Bet : MonoBehaviour
{
    public AudioSource betSFX;
    public GUISkin buttonSkin;
    /// <summary>
    /// Indexed 0 to 4 by the chip buttons, so the array needs at least five skins.
    /// </summary>
    public GUISkin[] chipSkin;
    private int amount;
    public GUIText label;
    /// <summary>
    /// Static, so it is shared by every Bet instance and reachable from the static methods; each
    /// Bet's Start clears it again.
    /// </summary>
    static bool isBetComplete;

    // Use this for initialization
    void Start ()
    {
        amount = 1; // default bet
        isBetComplete = false; // block other function if bet renouncement not yet completed
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    // All Onscreen Buttons
    void OnGUI ()
    {
        // BETTING AREA
        if (!isBetComplete && CardDistribute.IsDone())
        {

            // LABEL
            this.label.text = "ENTER AMOUNT:\n" + CardSettings.getAmountRaised(0);

            // Ok
            GUI.skin = this.buttonSkin;
            // DONE runs the deduction once per player, then sets the flag, so the panel disappears
            // on the next OnGUI pass and no further raises are possible.
            if (GUI.Button(new Rect(Adjust.setX(25, 32), Adjust.setY(10.5F, 20), Adjust.setWidth(2.5F, 16), Adjust.setHeight(0.7F, 10)), "DONE"))
            {
                for (int i = 0; i < CardSettings.getNumberOfPlayer(); i ++)
                {
                    CardSettings.deductPlayerBet(i);
                }
                isBetComplete = true;
            }

            //BUTTON RAISE
            GUI.skin = this.buttonSkin;
            // The caption shows the currently selected chip amount, which is the step that will be
            // added to every player's bet.
            if (GUI.Button(new Rect(Adjust.setX(25, 32), Adjust.setY(13.5F, 20), Adjust.setWidth(2.5F, 16), Adjust.setHeight(0.7F, 10)), "RAISE +" + amount))
            {
                betSFX.pitch = 1.0F;
                betSFX.Play();
                for (int i = 0; i < CardSettings.getNumberOfPlayer(); i++)
                {
                    CardSettings.changePlayerBet(i, amount, true);
                }
            }

            //BUTTON LOWER
            GUI.skin = this.buttonSkin;
            if (GUI.Button(new Rect(Adjust.setX(25, 32), Adjust.setY(17, 20), Adjust.setWidth(2.5F, 16), Adjust.setHeight(0.7F, 10)), "LOWER BET"))
            {
                // The lower pitch makes lowering sound different from raising.
                betSFX.pitch = 0.85F;
                betSFX.Play();
                for (int i = 0; i < CardSettings.getNumberOfPlayer(); i++)
                {
                    CardSettings.changePlayerBet(i, amount, false);
                }
            }

            //SET AMOUNT 1
            GUI.skin = this.chipSkin[0];
            // Both sides use setSquare, which is based on screen height, so chips stay square on
            // any aspect ratio: setSquare(2, 16) on a 720-pixel-high screen gives 90 pixels.
            if (GUI.Button(new Rect(Adjust.setX(1, 32), Adjust.setY(17F, 20), Adjust.setSquare(2F, 16), Adjust.setSquare(2F, 16)), "₱1"))
            {
                betSFX.pitch = 1.0F;
                betSFX.Play();
                // The amount stays in the field across frames, so later RAISE or LOWER presses use
                // it until another chip is picked.
                amount = 1;
                CardSettings.updateMinimumBet(amount);
            }

            //SET AMOUNT 5
            GUI.skin = this.chipSkin[1];
            if (GUI.Button(new Rect(Adjust.setX(4, 32), Adjust.setY(17F, 20), Adjust.setSquare(2F, 16), Adjust.setSquare(2F, 16)), "₱5"))
            {
                betSFX.pitch = 1.0F;
                betSFX.Play();
                amount = 5;
                CardSettings.updateMinimumBet(amount);
            }

            //SET AMOUNT 10
            GUI.skin = this.chipSkin[2];
            if (GUI.Button(new Rect(Adjust.setX(7, 32), Adjust.setY(17F, 20), Adjust.setSquare(2F, 16), Adjust.setSquare(2F, 16)), "₱10"))
            {
                betSFX.pitch = 1.0F;
                betSFX.Play();
                amount = 10;
                CardSettings.updateMinimumBet(amount);
            }

            //SET AMOUNT 50
            GUI.skin = this.chipSkin[3];
            if (GUI.Button(new Rect(Adjust.setX(10, 32), Adjust.setY(17F, 20), Adjust.setSquare(2F, 16), Adjust.setSquare(2F, 16)), "₱50"))
            {
                betSFX.pitch = 1.0F;
                betSFX.Play();
                amount = 50;
                CardSettings.updateMinimumBet(amount);
            }

            //SET AMOUNT 100
            GUI.skin = this.chipSkin[4];
            if (GUI.Button(new Rect(Adjust.setX(13, 32), Adjust.setY(17F, 20), Adjust.setSquare(2F, 16), Adjust.setSquare(2F, 16)), "₱100"))
            {
                betSFX.pitch = 1.0F;
                betSFX.Play();
                amount = 100;
                CardSettings.updateMinimumBet(amount);
            }
        }
        else
        {
            // The label is blanked whenever the panel is hidden, both before distribution finishes
            // and after DONE.
            this.label.text = " ";
        }
    }

    /// <summary>
    /// Reopens betting; the panel only shows again once CardDistribute.IsDone is also true.
    /// </summary>
    public static void StartBetting()
    {
        isBetComplete = false;
    }

    /// <summary>
    /// True from the DONE press until StartBetting or a Bet's Start clears it.
    /// </summary>
    public static bool IsBettingFinished()
    {
        return isBetComplete;
    }

} //* END OF BET CLASS
