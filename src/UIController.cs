/*
 * Turns on-screen button presses into control values stored in PlayerPrefs under Race, Turn, Break
 * and Boost. A pointer-down handler sets a held flag, and Update rewrites the matching value every
 * frame while the flag is set. The pointer-up handler clears the flag and writes the value back to
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	private bool pointerUp;
	private bool pointerDown;
	private bool pointerLeft;
	private bool pointerRight;
	private bool pointerBreak;
	private bool pointerBoost;

	public Sprite handDown;
	public Button handBreak;

	void Start ()
	{	//Input Key Press to control player
		// PlayerPrefs persists between sessions, so the values are zeroed here to stop an old
		// value moving the bike before any press.
		PlayerPrefs.SetFloat ("Race", 0f);
		PlayerPrefs.SetFloat ("Turn", 0f);
        PlayerPrefs.SetFloat("Break", 0f);
        PlayerPrefs.SetFloat("Boost", 0f);
    }

	void Update ()
	{	
		// Up and Down both write Race, so with both held Down runs last and Race ends each frame
		// at -1; Left and Right do the same for Turn.
		if (pointerUp) {
			Up ();
		}
		
		if (pointerDown) {
			Down ();
		}
		
		if (pointerLeft) {
			Left ();
		}
		
		if (pointerRight) {
			Right ();
		}
		if (pointerBreak) {
			Break();
		}
		if (pointerBoost) {
			Boost();
		}
	}
	//Buttons


	public void Up ()
	{//Accelerate Bike
		PlayerPrefs.SetFloat ("Race", 1f);
	}
	
	public void Down ()
	{//Slow Bike
		PlayerPrefs.SetFloat ("Race", -1f);
	}
	
	public void Left ()
	{//Bike turn left
		PlayerPrefs.SetFloat ("Turn", -1f);
	}
	
	public void Right ()
	{//Bike turn Right
		PlayerPrefs.SetFloat ("Turn", 1f);
	}

	public void Break ()
	{	//Bike brake
		PlayerPrefs.SetFloat ("Break", 1f);
	}

	public void Boost() {
		PlayerPrefs.SetFloat("Boost", 1f);
	}



	//point down
		public void OnPointerDown_Up ()
	{
		pointerUp = true;
	}
	
	public void OnPointerUp_Up ()
	{
		PlayerPrefs.SetFloat ("Race", 0f);
		pointerUp = false;
	}
	
	public void OnPointerDown_Down ()
	{
		pointerDown = true;
	}
	
	public void OnPointerUp_Down ()
	{
		PlayerPrefs.SetFloat ("Race", 0f);
		pointerDown = false;
	}
	
	public void OnPointerDown_Left ()
	{
		pointerLeft = true;
	}
	
	public void OnPointerUp_Left ()
	{
		PlayerPrefs.SetFloat ("Turn", 0f);
		pointerLeft = false;
	}
	
	public void OnPointerDown_Right ()
	{
		pointerRight = true;
	}
	
	public void OnPointerUp_Right ()
	{
		PlayerPrefs.SetFloat ("Turn", 0f);
		pointerRight = false;
	}


	/// <summary>
	/// While the brake is held the button shows handDown; setting overrideSprite back to null on
	/// release restores the Image's own sprite.
	/// </summary>
	public void OnPointerDown_Break ()
	{	handBreak.GetComponent<Image>().overrideSprite = handDown;
		pointerBreak = true;
	}
	
	public void OnPointerUp_Break ()
	{
		PlayerPrefs.SetFloat ("Break", 0f);
		handBreak.GetComponent<Image>().overrideSprite = null;
		pointerBreak = false;
	}

	public void OnPointerDown_Boost ()
	{
		pointerBoost = true;
	}
	
	public void OnPointerUp_Boost ()
	{	PlayerPrefs.SetFloat("Boost", 0f);
		pointerBoost = false;
	}


}
