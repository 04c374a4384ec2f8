/*
 * Keeps a mute setting in PlayerPrefs under "IsSoundOn" and applies it. A value of 0, which is
 * also what an unset key reads as, means sound on, and 1 means muted. Update rereads it every
 * frame to set the music and button-sound volumes to 1 or 0. soundONOFF flips the stored value and
 * swaps the button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{

    public GameObject SplashPanel;

    private AudioSource audioSource;

    [SerializeField]
    private AudioSource playbtnsound;

    [SerializeField]
    private Sprite soundOn, soundOff;

    [SerializeField]
    private Button buttonSound;


    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();

        if (PlayerPrefs.GetInt("IsSoundOn") == 0)
        {
            buttonSound.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            buttonSound.GetComponent<Image>().sprite = soundOff;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("IsSoundOn") == 0)
        {
            audioSource.volume = 1;
            playbtnsound.volume = 1;
        }
        else
        {
            audioSource.volume = 0;
            playbtnsound.volume = 0;
        }
    }

    /// <summary>
    /// Only writes the preference; Update applies the new volume on the next frame.
    /// </summary>
    public void soundONOFF()
    {

        if (PlayerPrefs.GetInt("IsSoundOn") == 0)
        {
            PlayerPrefs.SetInt("IsSoundOn", 1);
            buttonSound.GetComponent<Image>().sprite = soundOff;
        }
        else
        {
            PlayerPrefs.SetInt("IsSoundOn", 0);
            buttonSound.GetComponent<Image>().sprite = soundOn;
        }

    }

}
