using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Spawns a rocket at the vehicle's child 0/0, then locks the rocket button for 10 s.
/// </summary>
public class fireController : MonoBehaviour {
	public Transform rocket,target,spawnPoint;
	private GameObject vehicle;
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
		// and tagged Player. After that vehicle stays fixed.
		if(assignWait){
			vehicle=target.GetComponent<ControlScript>().newVehicle;
			spawnPoint.GetComponent<RespawnPlayer>().player=vehicle.transform;
			vehicle.tag="Player";
		}
	}
	IEnumerator Resetwait(){
		yield return new WaitForSeconds(10);
		assignWait=false;
	}
	
	
	/// <summary>
	/// This needs vehicle, which is unset for the first 0.5 s.
	/// </summary>
	public void fireRocket(){
			Transform newRocket = (Transform)Instantiate(rocket,vehicle.transform.GetChild(0).transform.GetChild(0).position,vehicle.transform.GetChild(0).transform.GetChild(0).rotation);
		newRocket.rigidbody.velocity = 7* vehicle.rigidbody.velocity;
        newRocket.rigidbody.angularVelocity = new Vector3(0,0,0);
		rocketbutton.interactable=false;
		StartCoroutine(enabelbutton());
	}
	IEnumerator wait(){
		yield return new WaitForSeconds(.5f);
		vehicle=target.GetComponent<ControlScript>().newVehicle;
	}
	IEnumerator enabelbutton(){
		yield return new WaitForSeconds(10);
		rocketbutton.interactable=true;
	}
}
