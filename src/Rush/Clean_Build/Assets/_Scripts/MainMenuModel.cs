/*
 * Shows or hides the main menu panel by flipping its active state and logs the new state; the
 * other fields are scene references not read here.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuModel : MonoBehaviour
{
    public InputField rounds;
    public InputField startingMoney;
    public InputField ante;
    public GameObject menuPanel;
    public GameObject loadingPanel;
    public BannerAds ads;

    public void ToggleMenuVisibility()
    {
        menuPanel.SetActive(!menuPanel.activeSelf);
        print("[ MAIN MENU MODEL ] --> Menu panel shown: " + menuPanel.activeSelf);
    }
}
