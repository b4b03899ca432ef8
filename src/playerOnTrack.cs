using UnityEngine;

public class playerOnTrack : MonoBehaviour {
	private RaycastHit hit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// The ray is unbounded. It only logs whether the first hit lies under MapPositions.
		if(Physics.Raycast(transform.position,transform.forward,out hit)){					//wrong way stuff
			if(hit.collider.transform.root.name=="MapPositions"){								//if to map is found do something
				print("OK");
			}else{
				print("WTF");
			}
		}
	}
}
