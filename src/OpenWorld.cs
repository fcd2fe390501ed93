using UnityEngine;

public class OpenWorld : MonoBehaviour
{
    public string msg;
    public GameObject[] player;
    public Transform[] playerSpawnPosition;

    public void myStart()
    {
        // Only the markers are hidden; their transforms still give position and rotation.
        HideSpawnPositions();
        GameStateManager.instance.SetLevelObjectiveForOpenWorld(msg);
        // CarID defaults to 0 when unset and must index into player. The spawn point is chosen at
        // random.
        int n = PlayerPrefs.GetInt("CarID");
        int _spawnPosition = Random.Range(0, playerSpawnPosition.Length);
        GameObject _playerInstance = Instantiate(player[n], playerSpawnPosition[_spawnPosition].position, playerSpawnPosition[_spawnPosition].rotation);

        FindObjectOfType<vControlAimCanvas>().SetPlayer(_playerInstance);

        AIContoller.manager.SetPlayer(_playerInstance.transform);
    }

    void HideSpawnPositions()
    {
        for (int i = 0; i < playerSpawnPosition.Length; i++)
        {
            playerSpawnPosition[i].gameObject.SetActive(false);
        }
    }
}
