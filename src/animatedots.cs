/*
 * Reveals its children one at a time as Start runs as a coroutine, waiting half a second between
 * each in the Splash scene and a tenth elsewhere.
 */
using UnityEngine;
using System.Collections;

public class animatedots : MonoBehaviour {
	
	IEnumerator Start () {
		if (Application.loadedLevelName == "Splash") {
			for (int i=0; i<transform.childCount; i++) {
				transform.GetChild (i).gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
			}
		} else {
			for (int i=0; i<transform.childCount; i++) {
				transform.GetChild (i).gameObject.SetActive (true);
				yield return new WaitForSeconds (0.1f);
			}
		}
	}
	
	void Update () {
		
	}
}
