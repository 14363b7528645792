/*
 * Button handlers that load the Game or Upgrade scene by name, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public void PlayButton()
    {
        SceneManager.LoadScene("Game");
    }

    public void ExitButton()
    {
        Application.Quit();
    }

    public void UpgradeButton()
    {
        SceneManager.LoadScene("Upgrade");
    }
}
