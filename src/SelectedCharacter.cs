using UnityEngine;

public class SelectedCharacter : MonoBehaviour
{
    public GameObject[] players;

    void Awake()
    {
        // CarID defaults to 0 and must index into players.
        int n = PlayerPrefs.GetInt("CarID");
        players[n].SetActive(true);
    }
}
