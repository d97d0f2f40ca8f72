/*
 * Handles main-menu button callbacks: starting the game, printing inputs, toggling the menu and
 * quitting. RunGameScreen(model) parses the menu fields and stores rounds, starting money and ante
 * in CardSettings. Only then does it range-check them, playing an error sound on rejection or
 * hiding the menu and loading the game scene on success.
 */
using UnityEngine;

public class ButtonOnClickEvent : MonoBehaviour
{
    public AudioSource errorSFX;
    public AudioSource confirmSFX;

    /// <summary>
    /// Loads the game scene without reading or storing any menu settings.
    /// </summary>
    public void RunGameScreen()
    {
        Application.LoadLevel("Game Scene 1");
    }

    public void RunGameScreen(MainMenuModel model)
    {
        print("No. of rounds: " + model.rounds.text);
        print("Starting Money: " + model.startingMoney.text);

        int a;
        int rounds = 0;
        int startingMoney = 0;
        int ante = 0;

        // Only checks that both fields parse; the throwaway a is discarded, and the values are
        // parsed again below.
        if (int.TryParse(model.rounds.text, out a) && int.TryParse(model.startingMoney.text, out a))
        {
            rounds = int.Parse(model.rounds.text);
            startingMoney = int.Parse(model.startingMoney.text);
            // The result is ignored, so an empty or non-numeric ante becomes 0, which passes the
            // range check.
            int.TryParse(model.ante.text, out ante);
            // Settings are stored before the range checks, so a rejected entry, such as 3 rounds
            // with 50 money, is still saved.
            CardSettings.SetNumberofRounds(rounds);
            CardSettings.setPlayerBet(startingMoney, 1);
            CardSettings.setAnte(ante);
            if (rounds >= 1)
            {
                // Accepts starting money from 100 to 1000 inclusive; ante must be from 0 to 9998.
                if (startingMoney >= 100 && startingMoney < 1001)
                {
                    if (ante >= 0 && ante < 9999)
                    {
                        confirmSFX.Play();
                        model.menuPanel.SetActive(false);
                        model.loadingPanel.SetActive(true);
                        // The banner is hidden before the scene load starts.
                        model.ads.hideBannerView();
                        Application.LoadLevel("Game Scene 1");
                    }
                    else
                    {
                        errorSFX.Play();
                    }
                }
                else
                {
                    errorSFX.Play();
                }
            }
            else
            {
                errorSFX.Play();
            }
        }
        else
        {
            errorSFX.Play();
            print("Not a number.");
        }
    }

    public void TestInputFieldTextValue(MainMenuModel model)
    {
        print("No. of rounds: " + model.rounds.text);
        print("Starting Money: " + model.startingMoney.text);
        print("Ante: " + model.ante.text);
    }

    public void ToggleMainMenu(MainMenuModel model)
    {
        model.ToggleMenuVisibility();
    }

    public void QuitGame()
    {
        print("GAME QUIT");
        confirmSFX.Play();
        Application.Quit();
    }

}
