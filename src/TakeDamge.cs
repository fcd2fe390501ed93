/*
 * Passes hits on to the linked EnemyAI: scaled damage such as 5 × 2 = 10, followed by ActiveEnemy.
 * Explosions deal a random amount between bombDamgeAmount and one more.
 */
using UnityEngine;
using Invector.CharacterController;
using SWS;

public class TakeDamge : MonoBehaviour
{
    public EnemyAI enemey;
    public float m_damgeAmount = 5;
    public float bombDamgeAmount = 5;
    public void TakeDamgeEnemey(float modifier)
    {
        enemey.UpdateEnemeyHealth(m_damgeAmount * modifier);
        enemey.ActiveEnemy();

        // Set after ActiveEnemy, so the enemy chases even when that call chose walking.
        enemey.canChase = true;
        GetComponent<splineMove>().Pause(20);

        
    }

    public void TakeExplosionDamgeEnemey()
    {
        enemey.UpdateEnemeyHealth(Random.Range(bombDamgeAmount, bombDamgeAmount+1));
        enemey.ActiveEnemy();
    }

  

}
