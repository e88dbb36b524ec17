/*
 * Drives the main menu. Each button plays a click through the main camera's AudioSource and then
 * opens the exit confirmation, quits, hides that dialog, loads the Jeep_Selection scene behind a
 * loading overlay, or opens a store page. Start keeps the screen from dimming while the app runs.
 */
using UnityEngine;

using UnityEngine.SceneManagement;



public class MainMenuControler : MonoBehaviour

{

    public AudioClip audio;

    public GameObject Exit;

    public GameObject loading;

    // Use this for initialization

    void Awake()

    {

    }

    void Start()

    {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }



    // Update is called once per frame

    void Update()

    {



        // GetKey is true on every frame the key is held, so the dialog is set active again on each
        // of those frames; on Android the back button arrives as Escape.
        if (Input.GetKey(KeyCode.Escape))

        {

            Exit.SetActive(true);



        }





    }



    //apply events for main menu buttons



    public void OnExit()

    {

        OnButtonSound();

        Exit.SetActive(true);

    }



    public void OnYes()

    {

        OnButtonSound();

        // Has no effect in the editor.
        Application.Quit();

    }



    public void OnNo()

    {

        OnButtonSound();

        Exit.SetActive(false);

    }





    public void OnPlay()

    {

        OnButtonSound();

        loading.SetActive(true);

        SceneManager.LoadScene("Jeep_Selection");

    }



    public void OnMoreApps()

    {

        OnButtonSound();

        Application.OpenURL("https://play.google.com/store/apps/developer?id=ZenlaVan");

    }



    public void OnRateUs()

    {

        OnButtonSound();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ZenlaVan.ParkingTruck");

    }

    public void OnButtonSound()

    {

        // Needs a camera tagged MainCamera that carries an AudioSource; without one this call
        // throws.
        Camera.main.GetComponent<AudioSource>().PlayOneShot(audio);

    }

}
