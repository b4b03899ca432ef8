using UnityEngine;

public class flipBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {					//helps to flip veicles back
		// A z tilt between 150 and 210 degrees is treated as flipped. It resets all rotation,
		// heading included.
		if(transform.eulerAngles.z>150){
			if(transform.eulerAngles.z<210){
				transform.eulerAngles=new Vector3(0,0,0);
			}
		}
	}
}
