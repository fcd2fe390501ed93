/*
 * On scene start, hides the spawn marker, spawns the car prefab indexed by CarID at the marker's
 * pose, then activates the whole level.
 */
using UnityEngine;

public class LevelSelectionWorld : MonoBehaviour {
    public GameObject[] player;
    public GameObject wholeLevel;
    public Transform playerInsPos;
	// Use this for initialization
	void Awake () {
        playerInsPos.gameObject.SetActive(false);
        Instantiate(player[PlayerPrefs.GetInt("CarID")], playerInsPos.position, playerInsPos.rotation);
        wholeLevel.SetActive(true);
	}
}
