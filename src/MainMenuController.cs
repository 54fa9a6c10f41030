using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu popups: one asks yes or no, the other has a single button. Each button hides its popup.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public GameObject popUp;
    public Text popUpText;
    public Button yesButton;
    public Button noButton;

    public GameObject oneButtonPopUp;
    public Text oneButtonPopUpText;
    public Text oneButtonText;
    public Button oneButton;

    private Action onYes;

    private void Awake()
    {
        this.yesButton.onClick.AddListener(delegate ()
        {
            this.popUp.SetActive(false);
            this.onYes();
        });
        this.noButton.onClick.AddListener(delegate () { this.popUp.SetActive(false); });
        this.oneButton.onClick.AddListener(delegate () { this.oneButtonPopUp.SetActive(false); });
    }

    /// <summary>
    /// Yes hides the popup and then runs onYes.
    /// </summary>
    public void ShowPopUp(string message, Action onYes)
    {
        this.onYes = onYes;
        this.popUpText.text = message;
        this.popUp.SetActive(true);
    }

    public void ShowOneButtonPopUp(string message, string buttonText)
    {
        this.oneButtonPopUpText.text = message;
        this.oneButtonText.text = buttonText;
        this.oneButtonPopUp.SetActive(true);
    }
}
