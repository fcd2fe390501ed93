/*
 * On Awake, turns on levels[CarLevelID] (or levels[levelNumber - 1] while testingGame is set) when
 * LevelMode is 3, and the open world when LevelMode is 0.
 */
using UnityEngine;

public class LevelLoader  : MonoBehaviour {
	public GameObject[] levels;
	public GameObject openWorld;
	public bool testingGame;

	public int levelNumber;

	void Awake(){
		if (PlayerPrefs.GetInt ("LevelMode") == 3) {
			if (testingGame == false) {
				levels [PlayerPrefs.GetInt ("CarLevelID")].SetActive (true);
				Debug.Log (PlayerPrefs.GetInt ("CarLevelID"));
			} else {
				levels [levelNumber - 1].SetActive (true);
			}
		} 

		if (PlayerPrefs.GetInt ("LevelMode") == 0) {
			openWorld.SetActive (true);
		}
	}
}
