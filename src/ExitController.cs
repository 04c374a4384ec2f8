/*
 * Opens a quit confirmation popup when Escape is pressed, pausing the game through Time.timeScale
 * and, in the Game scene, stopping GameManager from growing the line. Yes quits the application.
 * No hides the popup and resumes, unless the game-over panel is showing. SetValidTrue lets the
 * line grow again half a second after it is called.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitController : MonoBehaviour
{
    [SerializeField]
    private GameObject QuitPopup;

    [SerializeField]
    private GameObject yesBtn;

    [SerializeField]
    private GameObject noBtn;

    // Start is called before the first frame update
    private void Start()
    {
        // Kept across scene loads, so Escape keeps opening this popup after the scene changes.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    private void Update()
    {
        // The active check stops Escape from reopening the popup while it is already open.
        if (Input.GetKeyDown(KeyCode.Escape) && !QuitPopup.activeInHierarchy)
        {
            OpenQuitPopup();
        }
    }

    private void OpenQuitPopup()
    {
        QuitPopup.SetActive(true);
        if (SceneManager.GetActiveScene().name == Constants.SCENE_GAME)
        {
            if (GameManager.Instance != null)
            {
                GameManager.Instance.isValidToIncrease = false;
            }
        }
        Time.timeScale = 0f;
    }

    public void YesBtnClick()
    {
        Time.timeScale = 1f;
        yesBtn.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f, 10, 1f);
        Application.Quit();
    }

    public void NoBtnClick()
    {
        Time.timeScale = 1f;
        noBtn.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f, 10, 1f);
        QuitPopup.SetActive(false);

        if (PlayerController.Instance != null)
        {
            if (PlayerController.Instance.GameOverPanel.gameObject.activeSelf)
            {
                // With the game-over panel up, the game stays paused after the popup closes.
                Time.timeScale = 0f;
            }
        }
    }

    public void SetValidTrue()
    {
        StartCoroutine(ValidTrue());
    }

    private IEnumerator ValidTrue()
    {
        // WaitForSeconds counts scaled time, so this wait only advances while timeScale is above
        // zero.
        yield return new WaitForSeconds(0.5f);
        if (SceneManager.GetActiveScene().name == Constants.SCENE_GAME)
        {
            if (GameManager.Instance != null)
            {
                GameManager.Instance.isValidToIncrease = true;
            }
        }
    }
}
