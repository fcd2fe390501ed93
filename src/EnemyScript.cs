/*
 * Polls each frame for objects tagged Enemy and, the first time none remain, calls LevelCompleted
 * five seconds later; check makes sure this is only scheduled once.
 */
using UnityEngine;
using Invector.CharacterController;
public class EnemyScript : MonoBehaviour
{
    bool check;
    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

        if (GameObject.FindGameObjectsWithTag("Enemy").Length < 1 && check == false)
        {
            Debug.Log("All enemis are killed");
            check = true;
            Invoke("method", 5f);
            
           
        }

    }

    void method()
    {
        GameStateManager.instance.LevelCompleted();
    }


}
