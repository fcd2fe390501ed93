/*
 * Sets up a level from inspector values. Start sends the objective, cash and time limit to
 * GameStateManager. SpawnPlayer, called from OkButton, creates the selected car and hands it to
 * the aim canvas and the AI manager; a second later it links the car to the map and UI.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public bool useTime = true;
	public float minutes;
	public float seconds= 59;
	public string objective;
	public int levelCash;

	public int skipTime = 4;

	public GameObject[] player;
	public Transform playerSpawnPosition;

	public bool haveCutScene;
	public bool mustWatchCutScene;
	public GameObject plane;

	void Start () {
		playerSpawnPosition.gameObject.SetActive (false);

		if (!haveCutScene) {
			CutSceneCompleted ();
			GameStateManager.instance.SetLevelObjective (levelCash, useTime, seconds, minutes, objective);
		} else {
			if(!mustWatchCutScene){
				// When the cut scene may be skipped, the objective buttons appear after skipTime
				// seconds.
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


		// The prefab is chosen by the saved CarID, which must be a valid index into player.
		GameObject playerInstance = Instantiate (player [PlayerPrefs.GetInt ("CarID")], playerSpawnPosition.position, playerSpawnPosition.rotation);
		FindObjectOfType<vControlAimCanvas>().SetPlayer(playerInstance);
		AIContoller.manager.SetPlayer (playerInstance.transform);
		Invoke ("waiter", 1);
	}
		
	public void waiter(){
		FindObjectOfType<MapCanvasController> ().GetPlayer ();
		FindObjectOfType<GameUI>().MyCustomStart();
		// The plane is turned on only for CarLevelID 2.
		if (PlayerPrefs.GetInt ("CarLevelID") == 2) {
			plane.SetActive (true);
		}
	}

}
