/*
 * Swaps scene objects some time after something tagged trigger enters: fifteen seconds later the
 * listed objects are hidden and otherObjects is shown.
 */
using UnityEngine;
using System.Collections;

public class TriggerScript : MonoBehaviour {

	public GameObject[] objects;

	public GameObject otherObjects;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "trigger")
		{
			StartCoroutine ("Method");


		}
	}

	IEnumerator Method()
	{
		yield return new WaitForSeconds (15f);
		foreach(GameObject bd in objects)
		{
			bd.SetActive (false);
		}
		otherObjects.SetActive (true);

	}
}
