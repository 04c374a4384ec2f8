/*
 * Runs the core play loop. Holding the mouse button stretches a line, and releasing it lays the
 * line flat and starts a coroutine that walks the player to the line's end. A landing on a base
 * adds a point, slides the platform, swaps the base objects and places a new target; every fifth
 * point starts an enemy encounter driven by ShootController. A miss hands off to
 * PlayerController's fall coroutine. The isValidToIncrease flag gates input and is switched by
 * this class, the quit popup and the enemy flow.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; other scripts reach this object through it and must allow for null before
    /// then.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// Cleared on release, by the quit popup and by SpawnEnemy; set again by GenerateBasePlank,
    /// ResetNormalGame and the popup's delayed reset.
    /// </summary>
    [HideInInspector]
    public bool isValidToIncrease;

    bool gameStarted;

    [SerializeField]
    private GameObject line;

    [SerializeField]
    private float incrementSpeed;

    [SerializeField]
    private  PlayerController playerController;

    [SerializeField]
    private Transform LineEndPoint;

    [SerializeField]
    private GameObject Platform;

    /// <summary>
    /// Guards the release branch so only one move coroutine runs per attempt; cleared after a
    /// successful landing.
    /// </summary>
    [HideInInspector]
    public bool IsPlayerMoving;

    [SerializeField]
    private GameObject Base1, Base2, Base3;

    float xMoveValue;

    [SerializeField]
    public GameObject floor;

    [SerializeField]
    public GameObject player;

    [SerializeField]
    public GameObject enemyPrefab;

    [SerializeField]
    public GameObject directionalLight, knifeWeapon, targetLineRenderer, btnShoot;

    /// <summary>
    /// True while the held line shrinks after passing scale 65.
    /// </summary>
    private bool isDecrementLine;

    [SerializeField]
    private GameObject star;

    [SerializeField]
    private GameObject PlayerLifeBulb;

    [SerializeField]
    private GameObject BackGround;

    [SerializeField]
    private Text ScoreValueText;

    private AudioSource playerAudioSource;
    [SerializeField]
    private AudioSource stickIncrementSound, stickDownSound;

    [SerializeField]
    private GameObject[] playerLife;

    /// <summary>
    /// Reset to 3 in Start; UpdatePlayerLife reads it to blacken hearts and end the game at zero.
    /// </summary>
    public static int PlayerLife;

    [SerializeField]
    private Sprite blackHeart, redHeart;

    [SerializeField]
    private AudioSource[] audioSources;

    /// <summary>
    /// True during the player's one-second walk, while the background texture scrolls.
    /// </summary>
    private bool isPlatformMove;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        // StarController.Instance must already be set; the coin total is 0 when nothing was saved.
        StarController.Instance.CoinValueText.text = PlayerPrefs.GetInt(Constants.PLAYER_COINS).ToString();
        playerAudioSource = playerController.GetComponent<AudioSource>();

        isValidToIncrease = true;

        PlayerLife = 3;

        foreach (AudioSource audiosource in audioSources)
        {
            // An IsSoundOn value of 0, which is also the default when the key is unset, gives full
            // volume; any other value mutes every listed source.
            if (PlayerPrefs.GetInt("IsSoundOn") == 0)
            {
                audiosource.volume = 1;
            }
            else
            {
                audiosource.volume = 0;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Inverse of the line's Y scale: at line scale 10 the marker gets 0.01, so the product
        // stays 0.1.
        LineEndPoint.localScale = new Vector3(LineEndPoint.localScale.x, 0.1f / line.transform.localScale.y, LineEndPoint.localScale.z);
  
        if (isValidToIncrease)
        {
            if (Input.GetMouseButton(0))
            {
                if (!isDecrementLine)
                {
                    line.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;

                    LineEndPoint.GetComponent<MeshRenderer>().enabled = true;

                    // Growth is frame-rate independent: with incrementSpeed 30, one second of
                    // holding adds 30 to the Y scale.
                    line.transform.localScale = new Vector3(line.transform.localScale.x, line.transform.localScale.y + incrementSpeed * Time.deltaTime, line.transform.localScale.z);

                    if (!stickIncrementSound.isPlaying)
                    {
                        stickIncrementSound.Play();
                    }

                    // Past 65 the line switches to shrinking, and below 1 back to growing, so a
                    // long hold makes it swing between those lengths.
                    if (line.transform.localScale.y > 65)
                    {
                        isDecrementLine = true;
                    }
                }
                else
                {
                    line.transform.localScale = new Vector3(line.transform.localScale.x, line.transform.localScale.y - incrementSpeed * Time.deltaTime, line.transform.localScale.z);

                    if (line.transform.localScale.y < 1)
                    {
                        isDecrementLine = false;
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Input stays closed until the attempt resolves; the line is laid flat by a
                // half-second rotation to -90 degrees.
                isValidToIncrease = false;

                line.transform.DOLocalRotate(new Vector3(0f, 0f, -90f), 0.5f);

                if (!IsPlayerMoving)
                {
                    StartCoroutine(requestingForPlayerMove());
                    IsPlayerMoving = true;
                }
            }
        }

        if (isPlatformMove)
        {
            // The offset follows Time.time, so each scroll starts from a point set by total play
            // time, not by this move.
            BackGround.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(Time.time * 0.03f, 0));
        }
    }

    IEnumerator requestingForPlayerMove()
    {
        // Matches the half-second rotation tween, so the player moves to the end point once the
        // line lies flat.
        yield return new WaitForSeconds(0.5f);

        stickDownSound.Play();

        playerController.MovePlayer(LineEndPoint.position);

        isPlatformMove = true;

        // The walk gets one second; then the run animation and the player's audio stop and the
        // landing is checked.
        yield return new WaitForSeconds(1f);

        isPlatformMove = false;

        playerController.animator.SetBool("Run", false);

        playerAudioSource.Stop();

        if (playerController.isPlayerOnBase())
        {
            // The score lives only in the UI text, so it is parsed, incremented and written back.
            ScoreValueText.text = ((int.Parse(ScoreValueText.text)) + 1).ToString();

            resetLineTransform();

            MovePlatform();

            yield return new WaitForSeconds(0.5f);

            // Swaps Base1 and Base2 with Base3 as the temporary, leaving Base3 pointing at the
            // same object as the new Base2; GenerateBasePlank then moves that object ahead as the
            // next target.
            Base3 = Base1;
            Base1 = Base2;
            Base2 = Base3;

            GenerateBasePlank();

            IsPlayerMoving = false;

            player.transform.localPosition = new Vector3(player.transform.localPosition.x, 1.25f, player.transform.localPosition.z);

            playerController.exitCounter = 0;

            // At 5, 10, 15 and so on, an enemy encounter closes input again right after
            // GenerateBasePlank opened it.
            if ((int.Parse(ScoreValueText.text)) % 5 == 0)
            {
                SpawnEnemy();
            }
        }
        else
        {
            // Score and coins are read from their UI texts for the fall coroutine, and the line
            // tips on to -160 degrees.
            StartCoroutine(playerController.dropDownThePlayer(int.Parse(ScoreValueText.text), int.Parse(StarController.Instance.CoinValueText.text)));
            line.transform.DOLocalRotate(new Vector3(0f, 0f, -160f), 0.5f);
        }
    }

    private void MovePlatform()
    {
        star.SetActive(false);

        // Base2 is the base just reached: at local x 3, the platform moves to world x -5.5 and the
        // floor to local x 5.5.
        xMoveValue = -(Base2.transform.localPosition.x + 2.5f);

        Platform.transform.DOMoveX(xMoveValue, 0.5f);

        floor.transform.localPosition = new Vector3(-xMoveValue, floor.transform.localPosition.y, floor.transform.localPosition.z);
    }

    private void resetLineTransform()
    {
        line.transform.localScale = new Vector3(1f, 1f, 1f);
        line.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        line.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
        LineEndPoint.GetComponent<MeshRenderer>().enabled = false;
    }

    private void GenerateBasePlank()
    {
        // The new target lies 2 to 5 units right of Base1, with a width factor from 0.4 to 1;
        // Base1 at x 4 gives x between 6 and 9.
        float x = Random.Range(Base1.transform.localPosition.x + 2, Base1.transform.localPosition.x + 5);
        float scale = Random.Range(0.4f, 1f);

        Base3.transform.localPosition = new Vector3(x, Base3.transform.localPosition.y, Base3.transform.localPosition.z);
        Base3.transform.localScale = new Vector3(scale, Base3.transform.localScale.y, Base3.transform.localScale.z);

        // The next line starts from the current base's LineGenerationPoint.
        line.transform.position = new Vector3(Base1.GetComponent<PlatformContainer>().LineGenerationPoint.position.x, line.transform.position.y, line.transform.position.z);

        star.SetActive(true);

        star.transform.position = new Vector3(Base3.transform.position.x, star.transform.position.y, star.transform.position.z);
        star.GetComponent<SpriteRenderer>().enabled = true;

        isValidToIncrease = true;
    }

    private void SpawnEnemy()
    {
        // Line input stays closed during the fight until ResetNormalGame reopens it.
        isValidToIncrease = false;
        PlayerLifeBulb.SetActive(true);

        GameObject Enemy = Instantiate(enemyPrefab, Base2.transform.position, enemyPrefab.transform.rotation);

        // The enemy stands at Base2's x, at height 1.1 and depth 0.
        Enemy.transform.position = new Vector3(Enemy.transform.position.x, 1.1f, 0f);

        directionalLight.SetActive(false);

        knifeWeapon.SetActive(true);
        targetLineRenderer.SetActive(true);

        // ShootController must have the new enemy before its attack starts.
        targetLineRenderer.GetComponent<ShootController>().Enemy = Enemy;
        targetLineRenderer.GetComponent<ShootController>().attackAgainByPlayer();
    }

    public void ResetNormalGame() {
        isValidToIncrease = true;
        directionalLight.SetActive(true);
        knifeWeapon.SetActive(false);
        targetLineRenderer.SetActive(false);
        btnShoot.SetActive(false);
        PlayerLifeBulb.SetActive(false);
    }

    public void UpdatePlayerLife()
    {
        // Blackens one heart slot per lost life: with PlayerLife 1, slots 0 and 1 turn black.
        for(int i = 0; i < (3 - PlayerLife); i++)
        {
            playerLife[i].GetComponent<Image>().sprite = blackHeart;
        }

        // At zero lives the game-over coroutine gets the current score and coins; Destroy takes
        // effect at frame end, so GetChild(1) still finds the original second child.
        if(PlayerLife == 0)
        {
            StartCoroutine(playerController.GameOver(int.Parse(ScoreValueText.text), int.Parse(StarController.Instance.CoinValueText.text)));
            Destroy(player.transform.GetChild(0).gameObject);
            Destroy(player.transform.GetChild(1).gameObject);
        }
    }
}
