/*
 * Handles a trigger by the entering object's tag: Runner shows the objective for 4 seconds, a
 * player or car tag completes the level, and Plane fails it.
 */
using UnityEngine;

public class Test : MonoBehaviour {
    public string getlevelObj;
	// Use this for initialization
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Runner")
        {
            GameStateManager.instance.ShowMessage(getlevelObj,4);
        }
        else if (other.gameObject.tag == "Player" || other.gameObject.tag == "BombCar" || other.gameObject.tag == "PoliceCar")
        {
            GameStateManager.instance.LevelCompleted();
        }
        else if (other.gameObject.tag == "Plane")
        {
            GameStateManager.instance.LevelFailed();
        }
    }
}
