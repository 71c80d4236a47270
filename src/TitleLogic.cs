/*
 * Shows Load if a saved name exists and New Game otherwise, loads on start, and saves on pause.
 */
using UnityEngine; using System.Collections;
public class TitleLogic : MonoBehaviour {
	public GameObject newGame, loadGame;
	
	void Start () {
		if (PlayerPrefs.HasKey("Name")) {
			newGame.SetActive(false);
		} else {
			loadGame.SetActive(false);
		}
		
		Functions.Load();
	}
	
	void OnApplicationPause () {
		Functions.Save();
	}
}
