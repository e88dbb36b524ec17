/*
 * Drives the in-game UI: pausing and resuming, showing the level complete, level fail and rating
 * dialogs, and leaving the level. It finds each dialog by name under the canvas. Pause mutes every
 * AudioSource in the scene and resume unmutes them, so the two must be used as a pair to get sound
 * back. Each handler that loads a scene first sets Time.timeScale back to 1, because the time
 * scale carries over between scenes and a paused value would freeze the next one. Start reads the
 * saved level number and exposes the canvas through a static field.
 */
using UnityEngine;

using System.Security.Cryptography;


using UnityEngine.SceneManagement;

using UnityEngine.UI;




public class GameController : MonoBehaviour

{



    public GameObject canvas;

    Image HealthBar;

    int levelNo;

    /// <summary>
    /// Static so other scripts can reach the canvas without a reference of their own; it is
    /// assigned in Start, so it stays null until this object has started.
    /// </summary>
    public static GameObject OLevelFail;

    public GameObject LoadingImage;

    public AudioClip Buttonaudio;





    // Use this for initialization

    void Start()

    {

        // A key that was never saved reads as 0.
        levelNo = PlayerPrefs.GetInt("LevelNo");

        OLevelFail = canvas;

        print(levelNo);

    }



    // Update is called once per frame

    void Update()

    {

    }





    public void OnPause()

    {

        OnButtonSound();

        // At zero, physics and time-scaled motion stop, but Update and UI input keep running.
        Time.timeScale = 0;

        canvas.transform.FindChild("pauseDialog").gameObject.SetActive(true);

    }

    public void OnResume()

    {

        ButtonSoundOn();

        Time.timeScale = 1f;

        canvas.transform.FindChild("pauseDialog").gameObject.SetActive(false);

    }

    public void OnRestart()

    {

        Time.timeScale = 1f;

        LoadingImage.SetActive(true);

        SceneManager.LoadScene("GamePlay");

    }

    public void OnHome()

    {

        Time.timeScale = 1f;

        LoadingImage.SetActive(true);

        SceneManager.LoadScene("MainMenu");

    }

    public void OnNext()

    {

        Time.timeScale = 1f;

        LoadingImage.SetActive(true);

        SceneManager.LoadScene("GamePlay");

    }

    public void OnRateUsDisable()

    {

        ButtonSoundOn();

        canvas.transform.FindChild("RateUs").gameObject.SetActive(false);

    }

    public void OnLevelComplete()

    {

        canvas.transform.FindChild("levelComplete").gameObject.SetActive(true);

    }



    public void OnLevelFail()

    {

        canvas.transform.FindChild("levelFail").gameObject.SetActive(true);

    }





    // mute all sounds

    public void OnButtonSound()

    {

        // Collects only the sources that exist at call time, so sources created later are not
        // muted.
        AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource source in sources)

        {

            source.mute = true;

        }

    }

    public void OnRateUs()

    {
        
        ButtonSoundOn();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ZenlaVan.ParkingTruck");
    }

    void ButtonSoundOn()

    {

        AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource source in sources)

        {

            source.mute = false;

        }

    }

}
