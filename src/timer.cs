/*
 * Each frame, writes the time since the scene loaded, minus four seconds and clamped at zero, to
 * timetext as minutes and zero-padded seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour
{
	private  int seconds = 90000;
	private  int minutes = 90000;
	private int goalTime;

	private int guiTime;

	public int totalTime;

	private string textTime;
	public Text timetext;
	
	void Start ()
	{ 
		PlayerPrefs.SetInt ("totalTime", (int)Time.time - PlayerPrefs.GetInt ("totalTime"));
		goalTime = (int)Time.time + totalTime;
	}
	
	void Update ()
	{
		//Timer on the RaceSceen
		guiTime = Mathf.Max ((int)Time.timeSinceLevelLoad-4, 0);
		// For example, 75 seconds after load gives guiTime 71, which shows as 1:11, and the first
		// four seconds show 0:00.
		minutes = guiTime / 60;
		seconds = guiTime % 60;
		if (minutes == 0 && seconds == 0) {
		}
		timetext.text = minutes.ToString () + ":" + seconds.ToString ("00");
	}

	public void IncreaseTime ()
	{
		//Increase Time when points are collected 
		goalTime += 30;
	}
}
