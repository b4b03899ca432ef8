using UnityEngine;

public class chkRange : MonoBehaviour
{
	public bool inRange;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	/// <summary>
	/// Only colliders tagged "Player" change inRange. Respawn also clears it, since an exit may not
	/// fire while the rider is inactive.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		//Check if user is in region
		if (other.tag == "Player") {
			changeRange (true);
		}

	}

	void OnTriggerExit (Collider other)
	{

	//Check if user is in region
		if (other.tag == "Player") {
			changeRange (false);
		}

	}

	//Change bool to true or false
	void changeRange (bool change)
	{
		inRange = change;
	}
}
