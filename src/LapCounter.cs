using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// Counts laps from the track waypoints it enters, using the name prefix before '_'.
/// </summary>
public class LapCounter : MonoBehaviour {
	public int numb;
	private Text lapText;
	bool incOnce=true;
	private List<string> tempname=new List<string>();
	private GameObject dumycam,canva;
	private Transform tempperk;
	// Use this for initialization
	void Start () {
		dumycam=GameObject.Find("Main Camera");
		canva=GameObject.Find("Canvas");
		tempperk=GameObject.Find("Perks").transform;
		lapText=GameObject.Find("lapText").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		bool flagg=true;
		if(other.transform.root.name=="AllTracks"){
			string[] tempsplit=other.transform.name.Split('_');
		// incOnce allows one count per pass. Only WaypointLast rearms it, so re-crossing the start
		// line does not count.
		if(tempsplit[0]=="WaypointFirst"){ 								//switch on start finish, incrase lap
				// numb starts at 0. Crossings one to three show 1/3 to 3/3, and the fourth ends
				// the race.
				if(incOnce==true&&numb<3){
				incOnce=false;
			numb++;
				lapText.text=numb+"/3";
			GameObject.Find("CanvasCamera").transform.GetChild(1).gameObject.GetComponent<TextMesh>().text="Lap "+numb.ToString();
				GameObject.Find("CanvasCamera").transform.GetChild(1).animation.Play();
				for(int i=0;i<tempperk.gameObject.transform.childCount;i++){				//every lap perks switch on  
				tempperk.transform.GetChild(i).gameObject.SetActive(true);
					
			}
}else if(incOnce==true&&numb==3){																//if lap=3 swithc to dummy cameras, show results
					incOnce=false;
				// Hides the first 12 Canvas children.
				for(int i=0;i<12;i++){
					canva.transform.GetChild(i).gameObject.SetActive(false);
					
				}
				dumycam.SetActive(true);
				dumycam.GetComponent<CameraScript>().target=null;
				// Time.time counts from app start, not from level load.
				PlayerPrefs.SetInt("totalTime",(int)Time.time);
				// These are minutes and seconds, for example 135 s gives h=2 and low=15.
				int temptime=(int)Time.timeSinceLevelLoad;
				int h=temptime/60;
				int low=temptime%60;														
				GameObject.Find("GameController").GetComponent<GameController>().GameOver(h,low);				//show results
				
				
			
			}
		}else if(tempsplit[0]=="WaypointLast"){
				incOnce=true;
		}
	}
	}
}
