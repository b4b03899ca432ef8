using UnityEngine;

/// <summary>
/// A holder only; swapping newVehicle is how the vehicle in play changes.
/// </summary>
public class ControlScript : MonoBehaviour
{
	public GameObject newVehicle;								//current vehicle, read by GunFire and fireController
}
