/*
 * Drives a held-trigger machine gun and the boost button for the current vehicle. Once Assign has
 * run, Update reads the vehicle from guns[0]'s ControlScript each frame. While the trigger is held
 * it calls Fire, and while burstReady is set it keeps the burst window sliding. PointerDown and
 * PointerUp mark the trigger and start or stop the gun and camera animations. Fire ends a burst by
 * disabling the fire button for two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GunFire : MonoBehaviour {
	public Transform bullet;
	public Transform[]guns;
	public Transform fireButton;
	public Transform mainCam;
	[HideInInspector]
	public bool changeCam = true;
	private bool assignWait,burstReady=true,triggerHeld;
	public Button boostbutton;
	/// <summary>
	/// fireTime ends the shooting window, and fireDelay, two seconds later, ends the span in which
	/// Fire is still called.
	/// </summary>
	private float fireTime,fireDelay;
	public float fireRate=.2f;							//fire rate
	private GameObject vehicle;

	void Start(){
		fireTime=Time.time+2;
		fireDelay=Time.time+4;
		Invoke("Assign",.5f);
	}
	
	
	void Assign(){
		assignWait=true;
	}
	
	
	void Awake (){
		
	}
	float nextFire;
	void Update(){
		if(assignWait){
		vehicle=guns[0].GetComponent<ControlScript>().newVehicle;              //get current vehicle
		}
		if(triggerHeld==true){
		if (Time.time >nextFire&&fireButton.GetComponent<Button>().interactable){
        if(Time.time <= fireDelay){
		Fire();}
		}
		}
		// Until a burst starts, both limits move forward every frame, so a press at t=10 can shoot
		// until about t=12. Fire clears burstReady on its first shot, which freezes both limits.
		if(burstReady==true){
		 fireTime=Time.time+2;
		 fireDelay=Time.time+4;}
		if(assignWait){
			// The boost button is usable only while the vehicle's boost is non-zero.
			if(vehicle.GetComponent<VehicleParent>().boost==0){
		boostbutton.interactable=false;}
		else{
		boostbutton.interactable=true;
		}
		}
	}
	
	void Fire(){
		if(Time.time<fireTime){											//fire bullet in fireTime
		nextFire=Time.time + fireRate;
		burstReady=false;
		Transform newBullet = (Transform)Instantiate(bullet,vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).position,vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).rotation);
		// Bullet speed is seven times the vehicle's velocity, so a parked vehicle fires a bullet
		// with zero velocity.
		newBullet.rigidbody.velocity = 7* vehicle.rigidbody.velocity;
        newBullet.rigidbody.angularVelocity = new Vector3(0,0,0);
		}else{
			vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).animation.Stop();				//disabel gun
			vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).animation.Stop();				//disable camera
			audio.Stop();	
		// After the window has passed, the burst is cut off and the button stays disabled until
		// wait re-enables it.
		StartCoroutine(wait());
		fireButton.GetComponent<Button>().interactable=false;
		}
	}
	/// <summary>
	/// This needs vehicle, which is set only 0.5 s after Start.
	/// </summary>
	public void PointerDown(){
		if(fireButton.GetComponent<Button>().interactable==true){
			audio.Play();
		vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).animation.Play();				//enable gun
		vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).animation.Play();				//enable camera
		}
		triggerHeld=true;
	}
	
	public void ToggleGunCam(){														//switch to gun camera
		if(changeCam==true){
		changeCam=false;
		mainCam.gameObject.SetActive(false);
		vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(true);
		}else{
		changeCam=true;
			vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(false);
		mainCam.gameObject.SetActive(true);
		}
	}
	IEnumerator wait(){															//fire again after 2 seconds woite
		yield return new WaitForSeconds(2);
	fireButton.GetComponent<Button>().interactable=true;
	}
	
	/// <summary>
	/// Setting burstReady restarts the sliding window for the next burst.
	/// </summary>
	public void PointerUp(){
		triggerHeld=false;
		burstReady=true;
		audio.Stop();
		vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(2).animation.Stop();					//disable gun
		vehicle.transform.GetChild(1).transform.GetChild(0).transform.GetChild(4).animation.Stop();					//disable gun amera
	}
	IEnumerator waitt(){
		yield return new WaitForSeconds(.5f);
		vehicle=guns[0].GetComponent<ControlScript>().newVehicle;
	}
}
