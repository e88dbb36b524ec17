/*
 * Fails the level when the vehicle stays off the ground: while any of four wheels is airborne a
 * five-second timer runs, and when it expires the fail panel shows, audio mutes and time freezes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CollisionScript : MonoBehaviour {

	private RCC_WheelCollider[] rcc_wheels;

	// Use this for initialization
	void Start () {

		rcc_wheels = FindObjectsOfType (typeof(RCC_WheelCollider)) as RCC_WheelCollider[];
	}

	void FixedUpdate()
	{
		if(!rcc_wheels [0].isGrounded || !rcc_wheels [1].isGrounded || !rcc_wheels [2].isGrounded || !rcc_wheels [3].isGrounded)
		{
			// A new timer starts on every physics step while airborne, and only all four wheels
			// touching down stops them.
			StartCoroutine ("Method");
		}
		else if(rcc_wheels [0].isGrounded && rcc_wheels [1].isGrounded && rcc_wheels [2].isGrounded && rcc_wheels [3].isGrounded)
		{
			StopCoroutine ("Method");
		}
	}

	IEnumerator Method()
	{
		yield return new WaitForSeconds (5f);
		GameController.OLevelFail.transform.FindChild("levelFail").gameObject.SetActive(true);
		AudioSource[] audio = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
		foreach(AudioSource a in audio)
        {
			a.mute = true;
		}
		Time.timeScale = 0;
	}
}
