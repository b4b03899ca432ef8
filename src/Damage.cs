using UnityEngine;

public class Damage : MonoBehaviour
{
	public float health = 100;
	[HideInInspector]
	public float rememberHealth;
	[HideInInspector]
	public bool flagOnce = true;

	void Start ()
	{
		rememberHealth = health;
	}

	void Update ()
	{	//rider is down: hide it once, Respawn on the parent brings it back
		if (health <= 0 && flagOnce) {
			// Cleared so the hide and respawn run once while health stays at or below zero.
			flagOnce = false;
			gameObject.SetActive (false);
			transform.parent.GetComponent<Respawn> ().rotine ();
		}
	}
}
