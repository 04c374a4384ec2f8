/*
 * Controls the player character: moving it to a platform, tracking whether it stands on a
 * Base-tagged trigger, and running the fall, death and game-over sequence. MovePlayer tweens the
 * player across. Trigger callbacks keep IsPlayerOnBase and exitCounter current. dropDownThePlayer
 * chains into GameOver, which stores score, high score and coins in PlayerPrefs. GameOver then
 * opens the game-over panel through GameOverManager.Instance and schedules an interstitial ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    private bool IsPlayerOnBase = false, playerExit = false;

    private Vector3 offset;

    public GameObject GameOverPanel;

    /// <summary>
    /// Counts exits from Base-tagged triggers; dropDownThePlayer plays the Die animation only when
    /// it is exactly 2, else the lay-on-ground one.
    /// </summary>
    [HideInInspector]
    public int exitCounter = 0;

    [HideInInspector]
    public Animator animator;

    private AudioSource audioSource;

    public AudioClip Clip_PlayerDeath, Clip_Coin;

    public GameObject playerDiePartical;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        animator = gameObject.transform.GetChild(0).GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    public void MovePlayer(Vector3 destination)
    {

        // The offset keeps the player's own height: final y = destination.y + (position.y -
        // destination.y) = position.y. For example, y 1.5 toward a destination at y 0 stays 1.5,
        // so only x and z change.
        offset = transform.position - destination;
        Vector3 finalDestination = new Vector3(destination.x, destination.y + offset.y, destination.z);
        animator.SetBool("Run", true);
        transform.DOMove(finalDestination, 1.0f, false);

    }

    public bool isPlayerOnBase()
    {
        return IsPlayerOnBase;
    }

    /// <summary>
    /// Re-asserted on every physics step while overlapping, so the flag stays true until
    /// OnTriggerExit clears it.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Base")
        {
            IsPlayerOnBase = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Base")
        {
            IsPlayerOnBase = false;
            exitCounter++;
        }
    }

    /// <summary>
    /// Turning off kinematic and trigger mode hands the player to physics so it falls. The death
    /// sound and vibration follow 0.7 s later, and GameOver starts 0.2 s after that.
    /// </summary>
    public IEnumerator dropDownThePlayer(int playerScore, int playerCoins)
    {
        audioSource.clip = Clip_PlayerDeath;
        if (audioSource.loop)
        {
            audioSource.loop = false;
        }
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<SphereCollider>().isTrigger = false;

        yield return new WaitForSeconds(0.7f);
        audioSource.Play();

        Handheld.Vibrate();

        if (exitCounter != 2)
        {
            animator.SetTrigger("TriggerLayOnGround");
        }
        else
        {
            animator.SetTrigger("Die");
        }
        Instantiate(playerDiePartical, gameObject.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(GameOver(playerScore, playerCoins));
        // GameOver and the ad coroutine run on this object and stop when it is destroyed. Their 1
        // s + 0.7 s waits end just inside this 1.8 s delay.
        Destroy(gameObject, 1.8f);
    }

    public IEnumerator GameOver(int playerScore, int playerCoins)
    {
        // Keeps the larger of the stored high score and this score: stored 12 with score 9 stays
        // 12, and score 15 becomes 15. An unset key reads as 0.
        if(PlayerPrefs.GetInt(Constants.PLAYER_HIGHSCORE) >= playerScore)
        {
            PlayerPrefs.SetInt(Constants.PLAYER_HIGHSCORE, PlayerPrefs.GetInt(Constants.PLAYER_HIGHSCORE));
        }
        else
        {
            PlayerPrefs.SetInt(Constants.PLAYER_HIGHSCORE, playerScore);
        }
        PlayerPrefs.SetInt(Constants.PLAYER_SCORE,playerScore);
        PlayerPrefs.SetInt(Constants.PLAYER_COINS, playerCoins);

        yield return new WaitForSeconds(1f);
        StartCoroutine(ShowInterstialAds());
        GameOverPanel.SetActive(true);
        GameOverManager.Instance.ShowScore(playerScore, PlayerPrefs.GetInt(Constants.PLAYER_HIGHSCORE));

    }

    IEnumerator ShowInterstialAds()
    {
        yield return new WaitForSeconds(0.7f);
        Debug.Log("GoogleMobileAdsDemoScript.instance.ShowInterstitial");
        GoogleMobileAdsDemoScript.instance.ShowInterstitial();
        // Freezes game time once the ad is shown. GameOverManager's scene loads set it back to 1.
        Time.timeScale = 0f;
    }
}
