/*
 * Lets the player browse jeeps one at a time, then either saves the chosen index under the Jeep
 * key and loads the level selection scene, or returns to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectionScript : MonoBehaviour {

	public GameObject [] jeeps;

	public AudioClip buttonaudio;

	public GameObject loading;
	 
	private int index;

	// Use this for initialization
	void Start () {

		Selection ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void Selection()
	{
		// Hides every jeep before showing the one at index, so only the current one stays visible.
		foreach(GameObject go in jeeps)
        {

			go.SetActive (false);
		}
		jeeps [index].SetActive (true);
	} 

	public void OnNext()
	{
		index++;
		// Clamps instead of wrapping: with three jeeps at index 2, Next gives 3, which is reset to
		// 2.
		if(index >= jeeps.Length)
		{
			index = jeeps.Length - 1;
		}
		Camera.main.GetComponent<AudioSource>().PlayOneShot (buttonaudio);
		Selection ();
	}

	public void OnPrevious()
	{
		index--;
		if(index < 0)
		{
			index = 0;
		}
		Camera.main.GetComponent<AudioSource>().PlayOneShot (buttonaudio);
		Selection ();
	}

	public void OnSelect()
	{
		PlayerPrefs.SetInt ("Jeep", index);
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (buttonaudio);
		jeeps [index].SetActive (false);
		loading.SetActive (true);
		SceneManager.LoadScene ("LevelSelection");

	}

	public void OnBack()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot (buttonaudio);

		jeeps [index].SetActive (false);
		loading.SetActive (true);
		SceneManager.LoadScene ("MainMenu");


	}
}
