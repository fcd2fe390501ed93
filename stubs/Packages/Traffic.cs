// Stand-in for the traffic and pedestrian asset package and its driving UI: only the members the
// scripts call; not that package. There are no traffic cars here.
using UnityEngine;

/// <summary>Gathers traffic and pedestrians around the player it is given.</summary>
public class AIContoller : MonoBehaviour
{
    public static AIContoller manager;
    public Transform player;

    void Awake() => manager = this;

    public void SetPlayer(Transform newPlayer) => player = newPlayer;
}

/// <summary>The driving controls on screen.</summary>
public class GameUI : MonoBehaviour
{
    public bool controlsOn;

    /// <summary>Turns on the driving controls for the spawned player.</summary>
    public void MyCustomStart() => controlsOn = true;
}
