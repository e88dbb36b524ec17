/*
 * On level completion, shows the rating dialog after levels 3, 7, 10 and 13. It unlocks the next
 * level only when the finished level was the highest unlocked one.
 */
using UnityEngine;



public class LevelCompleteScript : MonoBehaviour {



    public GameObject RateUsDialig;

    // Use this for initialization

    void Start () {

        int levelno = PlayerPrefs.GetInt("LevelNo");

        int unlockLevel = PlayerPrefs.GetInt("UnlockLevels");



        if(levelno==3|| levelno == 7 || levelno == 10 || levelno == 13)

        {

            RateUsDialig.SetActive(true);

        }

        // For example, with 4 unlocked, finishing level 4 saves 5, while replaying level 2 leaves
        // it at 4.
        if (unlockLevel == levelno && levelno!=15)

        {

            PlayerPrefs.SetInt("UnlockLevels", unlockLevel + 1);

        }

        // LevelNo advances after every completion, up to level 15.
        PlayerPrefs.SetInt("LevelNo", levelno != 15 ? levelno + 1 : levelno);



    }

	

}
