/*
 * Counts laps for its car by reacting to trigger colliders under the AllTracks root. A
 * WaypointFirst collider raises the lap up to three, updates the lap texts and re-enables all
 * perks. The next WaypointFirst pass after lap three ends the race. A WaypointLast collider
 * re-arms the counter, so each lap counts once.
 */
using UnityEngine;
using UnityEngine.UI;
public class LapCounter : MonoBehaviour {
	public int numb;
	private Text lapText;
	bool incOnce=true;
	private GameObject mainCamera,canvas;
	private Transform perks;
	// Use this for initialization
	void Start () {
		mainCamera=GameObject.Find("Main Camera");
		canvas=GameObject.Find("Canvas");
		perks=GameObject.Find("Perks").transform;
		lapText=GameObject.Find("lapText").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.root.name=="AllTracks"){
			// The part of the name before the first underscore picks the waypoint kind, so
			// WaypointFirst_2 counts as WaypointFirst.
			string[] nameParts=other.transform.name.Split('_');
		if(nameParts[0]=="WaypointFirst"){ 								//switch on start finish, incrase lap
				if(incOnce==true&&numb<3){
				incOnce=false;
			numb++;
				lapText.text=numb+"/3";
			GameObject.Find("CanvasCamera").transform.GetChild(1).gameObject.GetComponent<TextMesh>().text="Lap "+numb.ToString();
				GameObject.Find("CanvasCamera").transform.GetChild(1).animation.Play();
				for(int i=0;i<perks.gameObject.transform.childCount;i++){				//every lap perks switch on  
				perks.transform.GetChild(i).gameObject.SetActive(true);
					
			}
}else if(incOnce==true&&numb==3){																//if lap=3 swithc to dummy cameras, show results
					incOnce=false;
				for(int i=0;i<12;i++){
					canvas.transform.GetChild(i).gameObject.SetActive(false);
					
				}
				mainCamera.SetActive(true);
				mainCamera.GetComponent<CameraScript>().target=null;
				PlayerPrefs.SetInt("totalTime",(int)Time.time);
				// Race time is split into whole minutes and seconds, so 135 s gives 2 and 15.
				int raceTime=(int)Time.timeSinceLevelLoad;
				int minutes=raceTime/60;
				int seconds=raceTime%60;														
				GameObject.Find("GameController").GetComponent<GameController>().GameOver(minutes,seconds);				//show results
				
				
			
			}
		}else if(nameParts[0]=="WaypointLast"){
				incOnce=true;
		}
	}
	}
}
