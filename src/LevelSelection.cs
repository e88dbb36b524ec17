/*
 * Drives level selection. Start hides the lock overlay, the first child, on each unlocked level
 * button. A press on a button whose overlay is hidden records that level and starts it. OnPlay
 * saves the one-based level number to LevelNo, which the gameplay scene reads, and then loads that
 * scene.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

using UnityEngine.UI;



public class LevelSelection : MonoBehaviour {

    int lastno;

    public GameObject Levels;

    public GameObject Loading;

    public AudioClip buttonaudio;

    public Sprite[] HoverImgs;

    Sprite NormelImg;

	// Use this for initialization

	void Awake () {

    }



    private void Start()

    {

        lastno = 0;

        int unlocklevels = PlayerPrefs.GetInt("UnlockLevels");

        // A missing key reads as 0, so on the first run only level 1 is unlocked, and that value
        // is saved.
        if (unlocklevels == 0)

        {

            unlocklevels = 1;

            PlayerPrefs.SetInt("UnlockLevels", 1);

        }

        // Children of Levels must be in level order, with index 0 as level 1, and there must be at
        // least unlocklevels of them.
        for (int i = 0; i < unlocklevels; i++)

        {



            Levels.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);



        }



    }



    // Update is called once per frame

    void Update () {

		



	}







    public void OnLevelSelect(int no)

    {

        // no is one-based, so level 3 maps to child index 2; if the lock overlay is still visible,
        // the press does nothing.
        if (!Levels.transform.GetChild(no - 1).GetChild(0).gameObject.activeInHierarchy)

        {



            Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonaudio);

            if (lastno != 0)

                lastno -= 1;

            Levels.transform.GetChild(lastno).gameObject.GetComponent<Image>().sprite = NormelImg;

            lastno = no;

            OnPlay();









        }

    }



  





    public void OnPlay()

    {

        // lastno stays 0 until a level has been chosen, so pressing play with no choice does
        // nothing.
        if (lastno != 0)

        {

            Loading.SetActive(true);

            Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonaudio);

            PlayerPrefs.SetInt("LevelNo", lastno);

            SceneManager.LoadScene("GamePlay");

            

            

            

        }

    }



    public void OnBack()

    {

        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonaudio);

        Loading.SetActive(true);

        SceneManager.LoadScene("MainMenu");

    }

   

}
