using UnityEngine;

public class WPSetting : MonoBehaviour
{
	public Ray ray;
	public RaycastHit hit;
	public float extraHight;

	public Transform gameController;

	void Start ()
	{
		//Set all WayPoints Y value depending upon the ground
		for (int i = 0; i < transform.childCount; i++) {
			// Casts up to 10000 units down from each waypoint. Only hits tagged "Terrain" move the
			// point, placing it extraHight above the ground. Other waypoints keep their height.
			if (Physics.Raycast (transform.GetChild (i).position, Vector3.down, out hit, 10000)) {
				if (hit.collider.tag == "Terrain") {
					transform.GetChild (i).position = new Vector3 (transform.GetChild (i).position.x, hit.point.y+extraHight, transform.GetChild (i).position.z);
				}
			}
		}
		//Activate the game controller once the waypoints are placed
		if(transform.name!="Perks") { gameController.gameObject.SetActive(true); }
	}
}
