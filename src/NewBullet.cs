/*
 * A vObjectDamage that also logs a message when it collides with an object tagged Player.
 */
using UnityEngine;
using Invector.CharacterController;
public class NewBullet : vObjectDamage
{
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("HITTTTT");
          
        }
    }
}
