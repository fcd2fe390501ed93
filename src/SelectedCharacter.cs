/*
 * Turns on the one player object whose index is saved under CarID.
 */
using UnityEngine;

public class SelectedCharacter : MonoBehaviour
{
    public GameObject[] players;

    void Awake()
    {
        players[PlayerPrefs.GetInt("CarID")].SetActive(true);
    }
}
