// Stand-in for the minimap asset package: only the member the scripts call; not that package.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public GameObject player;

    /// <summary>Finds the object tagged Player, for the map to follow.</summary>
    public void GetPlayer() => player = GameObject.FindGameObjectWithTag("Player");
}
