/*
 * Does the same objective setup as LevelManager for a level with enemy waves. SpawnPlayer, called
 * from OkButton, reveals the spawn point, creates the car chosen by CarID there and turns on the
 * enemy wave system.
 */
using UnityEngine;

public class LevelManager1 : MonoBehaviour {

	public bool useTime = true;
	public float minutes;
	public float seconds= 59;
	public string objective;
	public int levelCash;
	public int skipTime = 4;

	public GameObject[] player;
	public GameObject enemyWaveSystem;

	public bool haveCutScene;
	public bool mustWatchCutScene;
	public Transform spawnPoint;

	void Start () {
		spawnPoint.gameObject.SetActive (false);
		if (!haveCutScene) {
			CutSceneCompleted ();
			GameStateManager.instance.SetLevelObjective (levelCash, useTime, seconds, minutes, objective);
		} else {
			if(!mustWatchCutScene){
				Invoke ("SkipCutScene", skipTime);
			}
			GameStateManager.instance.SetLevelObjectiveForCutScene (levelCash, useTime, seconds, minutes, objective , mustWatchCutScene);
		}
	}

	void SkipCutScene(){
		GameStateManager.instance.CutSceneCompleted ();
	}

	public void CutSceneCompleted(){
	}

	public void SpawnPlayer(){

		spawnPoint.gameObject.SetActive (true);
		Instantiate (player [PlayerPrefs.GetInt ("CarID")], spawnPoint.position, spawnPoint.rotation);
		Invoke ("method", 0);
		// Waves start only after the player exists.
		enemyWaveSystem.SetActive (true);
	} 

	void method(){

	}
}
