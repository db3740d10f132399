/*
 * Switches scenes from buttons: Play loads InGame, GameOver loads GameOver, and QuitGame asks the
 * application to exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public AudioSource buton;
    public void Play()
    {
        SceneManager.LoadScene("InGame", LoadSceneMode.Single);
        // DontDestroyOnLoad keeps this click sound playing through the Single-mode load.
        DontDestroyOnLoad(Instantiate(buton));
    }

    public void GameOver()
    {
        SceneManager.LoadScene("GameOver", LoadSceneMode.Single);
    }

    public void QuitGame()
    {
        Application.Quit();
        Debug.Log("Chao");
        Instantiate(buton);
    }

}
