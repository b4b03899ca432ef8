using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grows this icon and makes it clickable while it is within 1 unit of sphere, and shrinks it and
/// removes the click collider when farther away.
/// </summary>
public class ScreenDistance : MonoBehaviour
{
	public GameObject sphere;
	private int count;

	public bool clickable;

	void Update ()
	{
		//Do this to trigger Increase Bomb Picture Size near Bomb Target ring
		if (Vector3.Distance (gameObject.transform.position, sphere.gameObject.transform.position) <= 1) {
			if (transform.localScale.x < 1) {
				transform.localScale += new Vector3 (0.1f, 0.1f, 0f);
				// count makes sure only one BoxCollider is added per approach, even though growth
				// continues over several frames.
				if (count == 0) {
					gameObject.AddComponent<BoxCollider> ();
					clickable = true;
					count++;
				}
			}
		}
		//Do this to trigger Decrease Bomb Picture Size near Bomb Target ring
		if (Vector3.Distance (gameObject.transform.position, sphere.gameObject.transform.position) > 1f) {
			// Steps 0.1 per frame, so shrinking from 1 to the 0.7 floor takes about 3 frames.
			if (transform.localScale.x > 0.7f) {
				transform.localScale -= new Vector3 (0.1f, 0.1f, 0f);
				Destroy (gameObject.GetComponent<BoxCollider> ());
				clickable = false;
				count = 0;
			}
		}
	}
}
