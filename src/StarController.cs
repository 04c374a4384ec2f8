/*
 * Handles a collectible coin. When an object tagged LineEndPoint enters its trigger, it plays the
 * player's coin clip, places the star particles and a +1 label at the coin, and floats the label
 * up. Half a second later it adds one to the coin count text and hides the coin and the label.
 * Instance is set in Awake for other scripts to reach.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StarController : MonoBehaviour {

    public static StarController Instance;

    public Text CoinValueText;

    [SerializeField]
    private GameObject PlusOneScore, starPartical;

    [SerializeField]
    private PlayerController playerController;

    private Animator animator;

    private AudioSource playerAudioSource;

    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        playerAudioSource = playerController.GetComponent<AudioSource>();
        animator.SetTrigger("StartAnimation");
    }

    /// <summary>
    /// Returning IEnumerator makes Unity run this trigger handler as a coroutine, which allows the
    /// wait before counting.
    /// </summary>
    private IEnumerator OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "LineEndPoint")
        {
            playerAudioSource.clip = playerController.Clip_Coin;
            // The clip shares the player's AudioSource, so looping is turned off to play the coin
            // sound once.
            if (playerAudioSource.loop)
            {
                playerAudioSource.loop = false;
            }
            playerAudioSource.Play();

            starPartical.transform.position = transform.position - new Vector3(0.4f, 0, 0);
            PlusOneScore.transform.position = transform.position;
            PlusOneScore.SetActive(true);
            PlusOneScore.transform.DOMoveY(3, 0.5f);
            starPartical.GetComponent<ParticleSystem>().Play();
            yield return new WaitForSeconds(0.5f);
            // The count lives only in the text: "7" becomes "8". int.Parse throws if the text is
            // not an integer.
            CoinValueText.text = (int.Parse(CoinValueText.text) + 1).ToString();
            DestroyCoin();
        }
    }

    public void DestroyCoin()
    {
        gameObject.SetActive(false);
        PlusOneScore.SetActive(false);
    }
}
