using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	public GameObject resultsPanel;
	public Text resultsText;

	public void GameOver (int min, int sec)
	{	//show results, race time as m:ss
		resultsPanel.SetActive (true);
		// Seconds are padded to two digits: min 1, sec 5 gives 1:05.
		resultsText.text = min + ":" + sec.ToString ("00");
	}
}
