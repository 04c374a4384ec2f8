/*
 * Drives the game-over panel. Start stops both background tracks and wires the play-again, home
 * and status buttons to reload the game scene, load the splash scene or open the leaderboards.
 * ShowScore is reached through the static Instance set in Awake. It writes the score and high
 * score into the panel and submits the high score to the leaderboard. Both scene loads reset
 * Time.timeScale to 1 first, because the game-over sequence leaves time at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverManager : MonoBehaviour {

    public static GameOverManager Instance;

    [SerializeField]
    private Button ButtonPlayAgain, ButtonHome, ButtonShare, ButtonStatus, ButtonRate;

    [SerializeField]
    private Text playerScore,playerHighScore;

    [SerializeField]
    private AudioSource backGroundMusic1, backGroundMusic2;

    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () {

        backGroundMusic1.Stop();
        backGroundMusic2.Stop();
     
        ButtonPlayAgain.onClick.RemoveAllListeners();
        ButtonPlayAgain.onClick.AddListener(() =>
        {
           LoadGameScene();

        });

        ButtonHome.onClick.RemoveAllListeners();
        ButtonHome.onClick.AddListener(() =>
        {
            LoadSplashScene();
        });

        ButtonStatus.onClick.RemoveAllListeners();
        ButtonStatus.onClick.AddListener(() =>
        {
            GpgManager.ShowLeaderboards();
        });

      
    }

    void LoadGameScene()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
        SceneManager.LoadScene(Constants.SCENE_GAME);
    }

   void LoadSplashScene()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(Constants.SCENE_SPLASH);
    }

    public void ShowScore(int score,int highScore)
    {
        playerScore.text = score.ToString();
        playerHighScore.text = highScore.ToString();
        // The high score, not this round's score, is what reaches the leaderboard.
        GpgManager.AddScoreToLeaderboard(GPGSIds.leaderboard_crossing_gaps_hero,highScore);
    }

	
}
