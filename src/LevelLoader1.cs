/*
 * On Awake, turns on Levels[CarLevelID], or Levels[levelNumber - 1] while testingGame is set,
 * whatever the LevelMode.
 */
using UnityEngine;

public class LevelLoader1 : MonoBehaviour {

	public GameObject[] Levels;

	public bool testingGame;

	public int levelNumber;

	void Awake(){
		if (!testingGame) {
			Levels [PlayerPrefs.GetInt ("CarLevelID")].SetActive (true);
		} else {
			Levels [levelNumber - 1].SetActive (true);
		}
	}
}
