using UnityEngine;

/// <summary>
/// Boost 0 leaves the boost button off; 0.5 turns it on.
/// </summary>
public class VehicleParent : MonoBehaviour
{
	public float boost;											//boost left, the boost button follows it
}
