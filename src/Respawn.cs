/*
 * Revives the first child seven seconds after rotine is called, restoring its remembered health on
 * Damage and reactivating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Respawn : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	IEnumerator respawn ()
	{
		//Reset User when windtrubine hits
		yield return new WaitForSeconds (7.0f);
		transform.GetChild (0).GetComponent<Damage> ().health = transform.GetChild (0).GetComponent<Damage> ().rememberHealth;
		transform.GetChild (0).GetComponent<Damage> ().flagOnce = true;
		transform.GetChild (0).gameObject.SetActive (true);
		// The grandchild at index 2 must carry chkRange, or this line throws.
		transform.GetChild (0).GetChild (2).GetComponent<chkRange> ().inRange = false;
	}


	public void rotine ()
	{
		//Respawn Coroutine
		StartCoroutine (respawn ());
	}

}
