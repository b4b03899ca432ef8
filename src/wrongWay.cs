using UnityEngine;
using System.Collections;

public class wrongWay : MonoBehaviour {
	private RaycastHit hit;
	private Transform canvas,curentWayPoint;
	private bool waited;
	// Use this for initialization
	void Start () {
		canvas=GameObject.Find("Canvas").transform;
		StartCoroutine(Wait());
	}
	IEnumerator Wait(){
		yield return new WaitForSeconds(5);
		waited=true;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Waits 5 s so Waypoints has set temp.
		if(waited){
			curentWayPoint=GetComponent<Waypoints>().temp;
		//draw a barier in front of cars if they go wrong way
		if(Physics.Raycast(transform.position,transform.forward,out hit,Mathf.Infinity,1<<11)){
			if(hit.collider.name==curentWayPoint.name){
				CancelInvoke("Wrong");
				UnWrong();
			}else{
				// Invoke is called every missing frame, queuing many Wrong calls. The warning
				// (Canvas child 11) shows 2.5 s after the first miss. One frame hitting the
				// current waypoint cancels them all and hides it.
				Invoke("Wrong",2.5f);
			}
		}else{
			Invoke("Wrong",2.5f);
		}
		}
	}
	void Wrong(){
		canvas.GetChild(11).gameObject.SetActive(true);
	}
	void UnWrong(){
		canvas.GetChild(11).gameObject.SetActive(false);
	}
}
