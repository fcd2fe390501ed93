/*
 * myStart hides the spawn markers, sets the open-world objective text, then spawns the player
 * prefab at the saved CarID index at a random spawn point. It passes the new player to the aim
 * canvas and the AI manager.
 */
using UnityEngine;

public class OpenWorld : MonoBehaviour
{
    public string msg;
    public GameObject[] player;
    public Transform[] playerSpawnPosition;

    public void myStart()
    {
        HideSpawnPositions();
        GameStateManager.instance.SetLevelObjectiveForOpenWorld(msg);
        int spawnIndex = Random.Range(0, playerSpawnPosition.Length);
        // The saved CarID must be a valid index into player.
        GameObject playerInstance = Instantiate(player[PlayerPrefs.GetInt("CarID")], playerSpawnPosition[spawnIndex].position, playerSpawnPosition[spawnIndex].rotation);

        FindObjectOfType<vControlAimCanvas>().SetPlayer(playerInstance);

        AIContoller.manager.SetPlayer(playerInstance.transform);
    }

    void HideSpawnPositions()
    {
        for (int i = 0; i < playerSpawnPosition.Length; i++)
        {
            playerSpawnPosition[i].gameObject.SetActive(false);
        }
    }
}
