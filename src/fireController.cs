using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Spawns a rocket at the vehicle's child 0/0, then locks the rocket button for 10 s.
/// </summary>
public class fireController : MonoBehaviour {
	public Transform rocket,target,spawnPoint;
	private GameObject temp;
	private bool assignWait;
	public Button rocketbutton;
	// Use this for initialization
	void Start () {
		Invoke("Assign",.5f);
	}
	
	
	void  Awake (){
	
	}
	void Assign(){
		assignWait=true;
		StartCoroutine(Resetwait());
	}
	// Update is called once per frame
	void Update () {
		// For 10 s after Assign, the vehicle is re-read every frame, registered with RespawnPlayer
		// and tagged Player. After that temp stays fixed.
		if(assignWait){
			temp=target.GetComponent<ControlScript>().newVehicle;
			spawnPoint.GetComponent<RespawnPlayer>().player=temp.transform;
			temp.tag="Player";
		}
	}
	IEnumerator Resetwait(){
		yield return new WaitForSeconds(10);
		assignWait=false;
	}
	
	
	/// <summary>
	/// This needs temp, which is unset for the first 0.5 s.
	/// </summary>
	public void fireRocket(){
			Transform newRocket = (Transform)Instantiate(rocket,temp.transform.GetChild(0).transform.GetChild(0).position,temp.transform.GetChild(0).transform.GetChild(0).rotation);
		newRocket.rigidbody.velocity = 7* temp.rigidbody.velocity;
        newRocket.rigidbody.angularVelocity = new Vector3(0,0,0);
		rocketbutton.interactable=false;
		StartCoroutine(enabelbutton());
	}
	IEnumerator wait(){
		yield return new WaitForSeconds(.5f);
		temp=target.GetComponent<ControlScript>().newVehicle;
	}
	IEnumerator enabelbutton(){
		yield return new WaitForSeconds(10);
		rocketbutton.interactable=true;
	}
}
