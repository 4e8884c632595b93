using UnityEngine;

/// <summary>
/// Shows the end-of-game dialogs that GameManager asks for
/// </summary>
public class GameUI : MonoBehaviour
{
    public GameObject winDialog;
    public GameObject loseDialog;
    public GameObject winChallengeDialog;

    public void ShowWinDialog()
    {
        winDialog.SetActive(true);
    }

    public void ShowLoseDialog()
    {
        loseDialog.SetActive(true);
    }

    public void ShowWinChallengeDialog()
    {
        winChallengeDialog.SetActive(true);
    }
}
