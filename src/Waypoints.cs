using UnityEngine;

public class Waypoints : MonoBehaviour
{
	public Transform track;										//holds the waypoints as children, in order
	[HideInInspector]
	public Transform temp;										//waypoint the vehicle heads for
	private int index;

	void Start ()
	{
		temp = track.GetChild (0);
	}

	void OnTriggerEnter (Collider other)
	{	//reached it, head for the next one, back to the first after the last
		// Only the waypoint aimed for counts; entering any other, even a later one, changes
		// nothing.
		if (other.transform == temp) {
			index = (index + 1) % track.childCount;
			temp = track.GetChild (index);
		}
	}
}
