using UnityEngine;
using System.Collections;

public class lookAt : MonoBehaviour {
	public Transform target;												//camera must look at target 
	private Transform gunCam;
	// Use this for initialization
	void Start () {
		StartCoroutine(wait());
	}
	
	// Update is called once per frame
	void Update () {
		// gunCam is found only after 3 s, so target must stay active until then.
		if(target.gameObject.activeInHierarchy){							//look at gun if gun camera is active 
			transform.LookAt(target.position);
		}else{
		transform.LookAt(gunCam.position);
		}
	}
	IEnumerator wait(){
		yield return new WaitForSeconds(3);
		// Needs an object tagged guncam with at least five children.
		gunCam=GameObject.FindGameObjectWithTag("guncam").transform.GetChild(4).transform;
	}
}
