/*
 * Sets up the splash screen: it restores normal time scale, starts the animator, punches the
 * volume button's scale and makes the play button start LoadGame. LoadGame shrinks the button over
 * 0.3 seconds and then loads the game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour {

    public Button ButtonPlay, ButtonVolume;

    [SerializeField]
    private Animator animator;

    // Use this for initialization
    void Start() {
        Time.timeScale = 1;
        animator.enabled = true; 
        ButtonVolume.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f),1.0f,10,1);
        ButtonPlay.interactable = true;
       
        ButtonPlay.onClick.AddListener(() =>
        {
            StartCoroutine(LoadGame());
          
        });
    
    }

    IEnumerator LoadGame()
    {
        animator.enabled = false;
        // Disabling interaction stops a second tap from starting LoadGame again during the wait.
        ButtonPlay.interactable = false;
        ButtonPlay.transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f),0.3f);
        yield return new WaitForSeconds(0.3f);
        SceneManager.LoadScene(Constants.SCENE_GAME);
    }

    public void PlayButtonAnim()
    {
        animator.SetTrigger("TriggerButtonAnim");
    }
}
