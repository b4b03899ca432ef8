using UnityEngine;

/// <summary>
/// A holder only; nothing in this class sets or uses player.
/// </summary>
public class RespawnPlayer : MonoBehaviour
{
	public Transform player;									//current vehicle, handed on by fireController
}
