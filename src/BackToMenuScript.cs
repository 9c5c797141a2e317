/*
 * Loads the scene named MainMenuScene when BackToMenu is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMenuScript : MonoBehaviour
{
    public void BackToMenu()
    {
        SceneManager.LoadScene("MainMenuScene");
    }
}
