/*
 * Makes an enemy projectile that removes 50 health when it enters a Player trigger, and destroys
 * itself after five seconds.
 */
using UnityEngine;
using Invector.CharacterController;

public class PlayerHealthReduceWithEnemyBullet : MonoBehaviour
{

    public Transform target;


    // Use this for initialization
    void Start()
    {
        // The found object converts to a bool for whether it exists, and that is compared with
        // isActiveAndEnabled.
        if (GameObject.FindGameObjectWithTag("Player") == isActiveAndEnabled)
        {
            if (!target) { SetPlayerAsTarget(); }

            Invoke("destroy", 5f);
        }


    }

    void destroy()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("Player") == isActiveAndEnabled)
        {
            Vector3 _player = target.transform.position;
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {

            // Health is taken from the first vCharacter found in the scene, not from the collider
            // that was hit.
            FindObjectOfType<vCharacter>().currentHealth -= 50;

        }


    }
    void SetPlayerAsTarget()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            target = player.transform;
        }

    }


}
