using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public Transform target;

	/// <summary>
	/// Runs after every Update, so it aims at the target's latest position.
	/// </summary>
	void LateUpdate ()
	{	//follow the target while there is one, LapCounter clears it at the race's end
		if (target != null) {
			transform.LookAt (target.position);
		}
	}
}
