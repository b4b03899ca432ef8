using UnityEngine;

public class stickwith : MonoBehaviour {
	public Transform stick;																		//stick pointer so it can have position on mini map
	private Transform stickmap;
	private bool once=true;																		//for camera(top view camera), asssigement
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
			// The Player tag is set by fireController after start, so the lookup runs on the first
			// tagged frame. Other cars need stick assigned in the inspector.
			if(transform.tag=="Player"&&once==true){
		once=false;
		stick=GameObject.Find("mappointerPlayer").transform;
		stickmap=GameObject.Find("MapCamera").transform;
	}
	// The pointer sits at height 900 and the map camera at 1500, above it.
	stick.position=new Vector3(transform.position.x,900,transform.position.z);				
	if(transform.tag=="Player"){
		stickmap.position=new Vector3(transform.position.x,1500,transform.position.z);			//player mini map 
		stick.eulerAngles=new Vector3(0,transform.eulerAngles.y,0);
	}

	}
}
