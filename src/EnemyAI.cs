/*
 * Drives one NavMesh enemy through wander, chase and shoot behaviour, picked each frame from its
 * distance to the player, and handles its health, death and muzzle effects. Update does nothing
 * until shouldstartmethod sets shouldStart, and it needs player to be set, for example by
 * getPlayer. The flags canWalk, canChase, canShoot and isPlayerShootMe are shared with ActiveEnemy
 * and with outside callers such as TakeDamge, so the behaviour can change between frames without
 * any distance change. Damage goes through UpdateEnemeyHealth, which sets isDead; the next Update
 * then runs the death sequence once.
 */
using UnityEngine;
using UnityEngine.AI;
using SWS;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour
{
    private Animator anim;
    public NavMeshAgent agent;
    /// <summary>
    /// Current wander destination; it is only written by FindAnyPoint.
    /// </summary>
    private Vector3 point;
    bool checkForRandomPoint;
    /// <summary>
    /// Internal latch set by the death sequence; unlike the public isDead, it stops all further
    /// Update work.
    /// </summary>
    bool iamDead;

  

    [Header("State Values")]
    [Space(2)]
    public float distanceToNextPoint = 1;
    /// <summary>
    /// Together with shootDistance this makes three bands: beyond 15 the enemy wanders, between 10
    /// and 15 it chases, and under 10 it shoots.
    /// </summary>
    public float chaseDistance = 15;
    public float shootDistance = 10, shootingRange = 10;
    /// <summary>
    /// Radius of the sphere around the enemy in which FindAnyPoint picks wander points.
    /// </summary>
    public float rangeOfFindingPoint = 10;
  
    public float walkSpeed = 1, chaseSpeed = 2;

    public GameObject player;

    [Header("Health")]
    [Space(2)]
    public GameObject healthRoot;
    public float maxHealth, currentHealth;
    public Slider healthBar;

    [Header("States")]
    [Space(2)]
    public bool shouldStart;
    public bool isDead;
    public bool shoudStart;
    /// <summary>
    /// isPlayerShootMe starts true, which skips the distance-based wander and chase choice until a
    /// shot finds the player outside shootDistance.
    /// </summary>
    public bool canWalk = true, canChase = true, canShoot = true, isPlayerShootMe = true;

    [Header("Muzzle Flash")]
    [Space(2)]
    public Light fireLight;
    public EllipsoidParticleEmitter[] particals;

    [Header("Sounds Effects")]
    [Space(2)]
    public AudioSource source;
    public AudioClip clip;

    [Header("Shooting")]
    [Space(2)]
    [Range(.4f, 2)]
    public float inAccuracy = 0.4f;
    /// <summary>
    /// Countdown in seconds until the next shot; it is reduced every live frame.
    /// </summary>
    private float shootingTime = 0;
    public float fireRate = 0.5f;
    public Rigidbody bullet;
    public GameObject bulletSpawner ;
    public float bulletspeed = 2;

    public AudioSource Enemeysource;
    public AudioClip[] Enmeyclip;

    [Header("Particle")]
    [Space(2)]
    public GameObject bloodEffect;

    // Use this for initialization
    void Start()
    {
        shouldStart = false;
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // The first shot comes one full fireRate after start, not at once.
        shootingTime = fireRate;
        currentHealth = maxHealth;
        source.clip = clip;
        healthBar.value = currentHealth;
        agent.stoppingDistance = 1;
        MyStart();
    }

    public void MyStart()
    {
       
        FindAnyPoint();
        agent.stoppingDistance = 1;
    }

    public void shouldstartmethod()
    {
        shouldStart= true;
    }
    // Update is called once per frame
    void Update()
    {
        if (shouldStart == false)
            return;
        


        if (!iamDead)
        {
            // The wander and chase bands are only re-picked while isPlayerShootMe is false; a
            // distance of exactly chaseDistance matches neither band and leaves the flags
            // unchanged.
            if (isPlayerShootMe == false)
            {
                if (Vector3.Distance(transform.position, player.transform.position) > chaseDistance)
                {
                    canWalk = true;
                    canChase = false;
                    canShoot = false;
                }

                if (Vector3.Distance(transform.position, player.transform.position) < chaseDistance && Vector3.Distance(transform.position, player.transform.position) > shootDistance)
                {
                    canWalk = false;
                    canChase = true;
                    canShoot = false;

                }
            }
            // This check is not gated by isPlayerShootMe, so being close always wins over the
            // bands above.
            if (Vector3.Distance(transform.position, player.transform.position) < shootDistance)
            {
                canWalk = false;
                canChase = false;
                canShoot = true;
            }

            if (canWalk)
            {
                
                agent.SetDestination(point);
                agent.speed = walkSpeed;
                anim.SetBool("walk", true);
                anim.SetBool("run", false);
                anim.SetBool("shoot", false);
                // Picks a new wander point once within 1 unit of the current one.
                if (Vector3.Distance(transform.position, point) < 1)
                {
                    FindAnyPoint();
                }
            }
            else
            {
                anim.SetBool("walk", false);

            }
            if (canChase)
            {
               
                canWalk = false;
                anim.SetBool("run", true);
                agent.speed = chaseSpeed;

                anim.SetBool("walk", false);
                anim.SetBool("shoot", false);
                anim.SetBool("idle", false);
                agent.SetDestination(player.transform.position);
            }
            if (canShoot)
            {
              
                canChase = false;
                agent.stoppingDistance = 5;
                anim.SetBool("run", false);
                anim.SetBool("walk", false);
                transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
                // With fireRate 0.5 at 60 frames per second, about 30 frames pass between shoot
                // animations.
                if (shootingTime <= 0)
                {
                    anim.SetBool("shoot", true);
                    anim.SetBool("idle", false);
                    // If the player has left shootDistance by the time of a shot, this clears
                    // isPlayerShootMe so the next frame can switch back to chase or wander.
                    if(Vector3.Distance(transform.position, player.transform.position) < shootDistance)
                    {
                        isPlayerShootMe = true;
                    }
                    else
                    {
                        isPlayerShootMe = false;
                    }
                    shootingTime = fireRate;

                }
                else
                {
                    anim.SetBool("shoot", false);
                    anim.SetBool("idle", true);
                }


                // Pauses the splineMove component on this object every frame that the enemy is
                // shooting.
                GetComponent<splineMove>().Pause(20);
            }
            // Runs once, because iamDead then skips this whole block and DisableComponents turns
            // this script off.
            if (isDead)
            {

                iamDead = true;
                canWalk = false;
                canChase = false;
                canShoot = false;
                healthRoot.SetActive(false);
                anim.SetTrigger("death");
                DisableComponents();
                Destroy(gameObject, 5f);
                Invoke("EnemeyActivated", 6f);

            }

            // This keeps running while not shooting, so a shot can fire on the first frame after
            // shooting starts.
            shootingTime -= Time.deltaTime;
            healthRoot.transform.LookAt(player.transform);

        }

    }

    /// <summary>
    /// Only sends one bullet; it holds no timing of its own, so the caller sets the rate.
    /// </summary>
    public void ShootFire()
    {
        source.Play();
        bulletSpawner.transform.LookAt(player.transform);
        // Aim vector from the spawner to a jittered point on the player; with inAccuracy 0.4, x
        // shifts by up to ±0.4 and y rises by 0 to 0.2, while z is unchanged.
        Vector3 targetPos = player.transform.position + new Vector3(Random.Range(-inAccuracy, inAccuracy), Random.Range(0, inAccuracy / 2), 0) - bulletSpawner.transform.position;
        bulletSpawner.transform.rotation = Quaternion.LookRotation(targetPos);
        // The bullet spawns with the prefab's own rotation, and its flight direction comes only
        // from the impulse along the spawner's forward axis.
        Rigidbody firedBullet = Instantiate(bullet, bulletSpawner.transform.position, bullet.transform.rotation);
        firedBullet.AddForce(bulletSpawner.transform.forward * bulletspeed, ForceMode.Impulse);
    }

    public void EnableSParticle()
    {
        fireLight.enabled = true;
        foreach (EllipsoidParticleEmitter p in particals)
        {
            p.emit = true;
        }
    }

    public void DisbleParticle()
    {
       source.Stop();
        fireLight.enabled = false;
        foreach (EllipsoidParticleEmitter p in particals)
        {
            p.emit = false;
        }
    }

    private void FindAnyPoint()
    {

        checkForRandomPoint = false;
        // Does not return until RandomPoint succeeds, so point is never left at the zero fallback.
        while (checkForRandomPoint == false)
        {
            checkForRandomPoint = RandomPoint(transform.position, rangeOfFindingPoint, out point);
        }


    }

    /// <summary>
    /// Turns off this script, the agent and any capsule, sphere or box collider, so the dying body
    /// stops moving and can no longer be hit.
    /// </summary>
    private void DisableComponents()
    {

        GetComponent<EnemyAI>().enabled = false;
        GetComponent<NavMeshAgent>().enabled = false;


        if (GetComponent<CapsuleCollider>())
        {
            GetComponent<CapsuleCollider>().enabled = false;
        }
        if (GetComponent<SphereCollider>())
        {
            GetComponent<SphereCollider>().enabled = false;
        }
        if (GetComponent<BoxCollider>())
        {
            GetComponent<BoxCollider>().enabled = false;
        }


    }

    /// <summary>
    /// Makes up to 30 tries at a random spot inside a sphere of radius range, and snaps the first
    /// one that lies within 1 unit of any NavMesh area onto the mesh.
    /// </summary>
    bool RandomPoint(Vector3 center, float range, out Vector3 result)
    {
        for (int i = 0; i < 30; i++)
        {
            Vector3 randomPoint = center + Random.insideUnitSphere * range;
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomPoint, out hit, 1.0f, NavMesh.AllAreas))
            {
                result = hit.position;
                return true;
            }
        }
        // After 30 misses it reports failure with a zero vector.
        result = Vector3.zero;
        return false;
    }


    /// <summary>
    /// Damage is only taken while health is above 0, and a hurt sound plays only if none is already
    /// playing.
    /// </summary>
    public void UpdateEnemeyHealth(float healthToReduce)
    {
        if (currentHealth > 0)
        {
            currentHealth -= healthToReduce;
            if (!Enemeysource.isPlaying)
            {
                Enemeysource.PlayOneShot(Enmeyclip[Random.Range(0, Enmeyclip.Length)]);
            }
            healthBar.value = currentHealth;

        }
        // Health under 1 counts as dead, so 0.5 left is a kill; with maxHealth 100 and 5 damage
        // per hit, the 20th hit sets isDead.
        if(currentHealth < 1)
        {
            isDead = true;
        }
    }
    public void ShouldStartLevel()
    {

    }


    /// <summary>
    /// When shooting, it turns on walk and chase, which skips the second check; otherwise, if not
    /// chasing, it falls back to walking. Both paths set isPlayerShootMe.
    /// </summary>
    public void ActiveEnemy()
    {
        
        if (canShoot)
        {
            isPlayerShootMe = true;
            canWalk = true;
            canChase = true;
        }
        if(canChase == false)
        {
            isPlayerShootMe = true;
            canWalk = true;
            canChase = false;
        }
    }

    /// <summary>
    /// Clearing shouldStart freezes Update entirely, and the idle animation is set a quarter second
    /// later through Invoke.
    /// </summary>
    public void PlayerDead()
    {
        shouldStart = false;
        agent.Stop();
        canWalk = false;
        canChase = false;
        canShoot = false;
        Invoke("Method", 0.25f);
    }

    void Method()
    {
        anim.SetBool("idle", true);
    }

    /// <summary>
    /// Finds the player by tag; if it finds nothing, Update's distance checks have no target.
    /// </summary>
    public void getPlayer()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
}
