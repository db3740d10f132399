using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LeaderboardController : MonoBehaviour
{

    private int lastScore;
    private int highScore;
    private PlayerController player;
    public TextMeshProUGUI highScoreText;
    public TextMeshProUGUI lastScoreText;
    public AudioSource buton;

    // Start is called before the first frame update
    void Start()
    {
        lastScore = 0;
        highScore = PlayerPrefs.GetInt("HighScore", 0);
        player = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The stored value is used when present; the player's score is only the fallback.
        lastScore = PlayerPrefs.GetInt(player.scorePrefsName, player.score);
        // The last score replaces it, and is saved, when it is greater than or equal.
        if (lastScore >= highScore)
        {
            highScore = lastScore;
            PlayerPrefs.SetInt("HighScore", highScore);
        }

        lastScoreText.text = lastScore.ToString();
        highScoreText.text = highScore.ToString();

    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        DontDestroyOnLoad(Instantiate(buton));
    }
}
