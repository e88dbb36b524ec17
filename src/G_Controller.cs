/*
 * Sets up the play scene from saved choices: the jeep index activates the matching jeep, camera
 * and camera button and aims the follow camera at it, and the level number picks the level object
 * and skybox.
 */
using UnityEngine;
using UnityEngine.UI;

public class G_Controller : MonoBehaviour {

	public GameObject[] Jeeps;

	public GameObject[] rcc_Cams;

	public GameObject[] camButton;

	public GameObject RCC_Cam;

	public GameObject LevelSelector;

	private int index;
	private int level;

	public Material [] skyboc;
	// Use this for initialization
	void Awake () {

		index = PlayerPrefs.GetInt ("Jeep");
		level = PlayerPrefs.GetInt ("LevelNo");
		Jeeps [index].SetActive (true);
		rcc_Cams [index].SetActive (true);
		camButton [index].SetActive (true);
		RCC_Cam.GetComponent<RCC_Camera> ().playerCar = Jeeps [index].transform;
		LevelSelector.transform.GetChild (level - 1).gameObject.SetActive (true);
	}

	void Start()
	{
		// Even levels get skyboc[0] and odd ones skyboc[1], so level 4 uses index 0.
		if (level % 2 == 0)
        {
			RenderSettings.skybox = skyboc [0];
		} else
        {
			RenderSettings.skybox = skyboc[1];
		}
    }
	// Update is called once per frame
	void Update () {
		
	}
    }
