/*
 * Places the jeep at the spawn point for the saved level and completes the level when it enters a
 * trigger tagged target: after a short delay a completion or rate-us panel shows, audio mutes and
 * time freezes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class JeepScript : MonoBehaviour {

	public GameObject[] Positions;

	public GameObject canvas;

	private int Level = 1;

	private bool flag;

	// Use this for initialization
	void Awake() {

		Level = PlayerPrefs.GetInt ("LevelNo");
		gameObject.transform.position = Positions [Level - 1].transform.position;
		gameObject.transform.rotation = Positions [Level - 1].transform.rotation;
		flag = false;

	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// Update keeps running at timeScale 0, so once the rate-us panel is closed the completion
		// panel appears.
		if(flag)
		{
			if (!canvas.transform.FindChild ("RateUs").gameObject.activeInHierarchy) {
				canvas.transform.FindChild ("levelComplete").gameObject.SetActive (true);

				AudioSource[] a = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
				foreach (AudioSource ao in a) {
					ao.mute = true;
				}
			}
		}
	    
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "target")
		{
			StartCoroutine ("Method");
		}
	}

	IEnumerator Method()
	{
		yield return new WaitForSeconds (0.4f);
		// On these levels the rate-us panel comes first, and flag defers the completion panel to
		// Update.
		if (Level == 3 || Level == 7 || Level == 10 || Level == 13) {
			canvas.transform.FindChild ("RateUs").gameObject.SetActive (true);
			flag = true;
		} else
		{
			canvas.transform.FindChild ("levelComplete").gameObject.SetActive (true);
		}

		AudioSource[] audio = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource a in audio) {
			a.mute = true;
		}
		Time.timeScale = 0;

	}
}
