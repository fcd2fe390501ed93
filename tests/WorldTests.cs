/*
 * Tests enemies, pedestrians, the bullet, the camera, the FPS display, screenshots, debug keys and
 * the text typer. Each test runs scripted commands through Do and then reads component state
 * directly. Most tests first load a level with Level, and the enemy tests then call Fight so the
 * enemy becomes active. Enemy, Anim and Agent are expression-bodied, so each read looks up the
 * object named EnemyAI again and reflects the current scene, including after it is destroyed.
 */
using System;
using System.IO;
using Invector;
using Invector.CharacterController;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Enemies, pedestrians and the screen helpers.</summary>
public class WorldTests : Play
{
    static EnemyAI Enemy => Get<EnemyAI>("EnemyAI");
    static Animator Anim => Get<Animator>("EnemyAI");
    static NavMeshAgent Agent => Get<NavMeshAgent>("EnemyAI");

    /// <summary>Level 1 started with OK: the car spawned and the enemies after it.</summary>
    static void Fight() => Do("click GameStateManager OkButton");

    [Fact]
    public void EnemyWalksChasesAndShootsByDistance()
    {
        Level(0);
        Do("wait 0.5");
        Assert.Empty(Anim.parameters);
        Fight();
        Do("wait 0.2");
        Assert.True(Anim.GetBool("walk") && !Anim.GetBool("run"));
        Assert.Equal((1f, 0f), (Agent.speed, Agent.destination.y));
        // With the car far away, the enemy walks at speed 1 toward a ground-level point (y 0)
        // within 11 units of itself.
        Assert.True(Vector3.Distance(Agent.destination, Enemy.transform.position) <= 11);
        // Moving the car to z 28 switches the enemy to running at speed 2, with its destination at
        // the car's z.
        Do("move " + Car + " 0 0 28\nwait 0.1");
        Assert.True(Anim.GetBool("run") && !Anim.GetBool("walk"));
        Assert.Equal((2f, 28f), (Agent.speed, Agent.destination.z));
        // At (3, 0, 35) the enemy stops chasing and shoots, and its spline movement is paused
        // until a later time.
        Do("move " + Car + " 3 0 35\nwait 0.6");
        Assert.True(Enemy.canShoot && Enemy.isPlayerShootMe && !Enemy.canChase);
        Assert.True(Get<splineMove>("EnemyAI").pausedUntil > Time.time);
        Vector3 toCar = Obj(Car).transform.position - Enemy.transform.position;
        // The xz part of the dot product between the enemy's forward vector and the unit vector
        // toward the car must be about 1, meaning the enemy faces the car.
        Assert.InRange(Enemy.transform.forward.x * toCar.normalized.x + Enemy.transform.forward.z * toCar.normalized.z, 0.99f, 1.01f);
        // idle is cleared first so the later check proves PlayerDead sets it, within 0.25 s.
        Anim.SetBool("idle", false);
        Do("click EnemyAI PlayerDead");
        // PlayerDead stops the agent and clears shouldStart at once, while idle only turns on
        // after the wait.
        Assert.True(Agent.isStopped && !Enemy.shouldStart);
        Do("wait 0.25");
        Assert.True(Anim.GetBool("idle"));
    }

    [Fact]
    public void EnemyFiresABulletAtThePlayer()
    {
        Level(0);
        Fight();
        Do("click EnemyAI EnableSParticle");
        // EnableSParticle turns on fireLight and the first emitter in particals.
        Assert.True(Get<Light>("fireLight").enabled && Get<EllipsoidParticleEmitter>("particals[0]").emit);
        Do("click EnemyAI ShootFire");
        GameObject bullet = Obj("bullet(Clone)");
        // The bullet starts at the spawner's z and moves at speed 2, almost entirely along -z,
        // while the firing sound plays.
        Assert.Equal(Obj("bulletSpawner").transform.position.z, bullet.transform.position.z);
        Vector3 velocity = bullet.GetComponent<Rigidbody>().velocity;
        Assert.InRange(velocity.magnitude, 1.99f, 2.01f);
        Assert.True(velocity.z < -1.9f);
        Assert.True(Get<AudioSource>("source").isPlaying);
        // DisbleParticle undoes all three: the light, the emitter and the sound.
        Do("click EnemyAI DisbleParticle");
        Assert.False(Get<Light>("fireLight").enabled || Get<EllipsoidParticleEmitter>("particals[0]").emit || Get<AudioSource>("source").isPlaying);
    }

    [Fact]
    public void EnemyIsHurtThenKilled()
    {
        Level(0);
        Fight();
        Do("click EnemyAI TakeDamgeEnemey 2");
        // After TakeDamgeEnemey 2, health and the slider both read 90, and the enemy starts
        // chasing with its spline paused.
        Assert.Equal((90f, 90f), (Enemy.currentHealth, Get<UnityEngine.UI.Slider>("healthBar").value));
        Assert.True(Enemy.canChase && Get<splineMove>("EnemyAI").pausedUntil > Time.time);
        // Explosion damage takes health down to between 84 and 85 and plays exactly one sound on
        // Enemeysource.
        Do("click EnemyAI TakeExplosionDamgeEnemey");
        Assert.InRange(Enemy.currentHealth, 84, 85);
        Assert.Single(Get<AudioSource>("Enemeysource").played);
        // With health forced to 10, UpdateEnemeyHealth 9.5 already triggers death.
        Enemy.currentHealth = 10;
        Do("click EnemyAI UpdateEnemeyHealth 9.5");
        Assert.True(Anim.GetBool("death"));
        // Death hides healthRoot, shows healthRoot2, disables the script, agent and collider, and
        // the object is gone within 5.1 s.
        Assert.False(Shown("healthRoot") || Enemy.enabled || Agent.enabled || Get<CapsuleCollider>("EnemyAI").enabled);
        Assert.True(Shown("healthRoot2"));
        Do("wait 5.1");
        Assert.Null(Obj("EnemyAI"));
    }

    [Fact]
    public void EnemyBulletHurtsThePlayerThenGoes()
    {
        Level(0);
        Fight();
        Do("click EnemyAI ShootFire\nenter bullet(Clone) " + Car + "\nenter bullet(Clone) Ball");
        Assert.Equal(50, Get<vCharacter>(Car).currentHealth);
        // A hit on the car only logs; the bullet still exists at 4.8 s and is gone by 5.0 s.
        Assert.Equal("log: HITTTTT", Do("hit bullet(Clone) " + Car));
        Do("wait 4.8");
        Assert.NotNull(Obj("bullet(Clone)"));
        Do("wait 0.2");
        Assert.Null(Obj("bullet(Clone)"));
    }

    [Fact]
    public void PedestrianIsThrownOnce()
    {
        Level(0, 0);
        var body = Get<Rigidbody>("HumanDeath");
        // A Ball hit kills the pedestrian and sets its velocity to 50 up and 50 along z.
        Do("hit HumanDeath Ball");
        Assert.Equal(0, Get<v_AIMotor>("HumanDeath").currentHealth);
        Assert.Equal((50f, 50f), (body.velocity.y, body.velocity.z));
        // Later Vehicle and CarTraffic contacts leave z at 50 and play no sound, so the throw
        // happens only once.
        Do("hit HumanDeath Vehicle\nenter HumanDeath CarTraffic");
        Assert.Equal((0f, 50f), (body.velocity.x, body.velocity.z));
        Assert.Empty(Get<AudioSource>("audio").played);
        // Key F logs and takes z velocity from 50 to 20050.
        Assert.Equal("log: cdlcnm;", Do("key F"));
        Assert.Equal(20050, body.velocity.z);
    }

    [Fact]
    public void HittersThrowThePedestrianAwayFromThemOnce()
    {
        // Each hitter is placed 1 unit on the -x side of the pedestrian and touches it twice. The
        // final velocity (90, 0, 0) points from the hitter to the pedestrian, and the sound count
        // shows the second contact adds nothing.
        foreach (var (hitter, contact, sounds) in new[] { ("Motorcycle", "hit", 1), ("PoliceCar", "hit", 1), ("CarTraffic", "enter", 0) })
        {
            Level(0, 0);
            Do($"move HumanDeath 20 0 0\nmove {hitter} 19 0 0\n{contact} HumanDeath {hitter}\n{contact} HumanDeath {hitter}");
            Assert.Equal(0, Get<v_AIMotor>("HumanDeath").currentHealth);
            Assert.Equal(new Vector3(90, 0, 0), Get<Rigidbody>("HumanDeath").velocity);
            Assert.Equal(sounds, Get<AudioSource>("audio").played.Count);
        }
    }

    [Fact]
    public void FpsCounterIsSmoothed()
    {
        Level(0, 0);
        Do("wait 4");
        Assert.Equal("33.3 ms (30 fps)", TextOf("fpsText"));
        // A 0.1 s frame gives 0.9 × 33.3 + 0.1 × 100 = 40 ms (25 fps) rather than 100 ms, so the
        // display is smoothed.
        Engine.Frame(0.1f);
        Assert.Equal("40.0 ms (25 fps)", TextOf("fpsText"));
        // The same text is also drawn as exactly one GUI label of height 14.
        var (rect, text) = Assert.Single(GUI.labels);
        Assert.Equal(("40.0 ms (25 fps)", 14f), (text, rect.height));
    }

    [Fact]
    public void CameraFollowsBehindAndAbove()
    {
        Level(0, 0);
        // After 5 s the camera sits at the target's x and z, just under 5 units above it.
        Do("move target 10 0 10\nwait 5");
        Vector3 camera = Obj("SmoothFollow").transform.position;
        Assert.Equal((10f, 0f), (MathF.Round(camera.x), MathF.Round(camera.z)));
        Assert.InRange(camera.y, 4.9f, 5f);
        // With the target cleared, the camera no longer moves when the target does.
        Get<SmoothFollow>("SmoothFollow").target = null;
        Do("move target 50 0 50\nwait 1");
        Assert.Equal(camera.x, Obj("SmoothFollow").transform.position.x);
    }

    [Fact]
    public void TurntableOrbitsTheOrigin()
    {
        Do("wait 1");
        Vector3 at = Obj("RotateCustom").transform.position;
        Assert.Equal(5, at.magnitude, 3);
        // After 1 s the object stays 5 units from the origin, and x equals 5 times the sine of
        // 4·31/30 degrees.
        Assert.Equal(5 * MathF.Sin(4 * 31 / 30f * MathF.PI / 180), at.x, 3);
    }

    [Fact]
    public void ReturnSavesNumberedScreenshots()
    {
        Level(0, 0);
        // Each Return saves Screen<n>.png with n counting up, and the Screen pref reads 2 after
        // two shots.
        Assert.Equal("screenshot: Screen0.png", Do("key Return"));
        Assert.Equal("screenshot: Screen1.png", Do("key Return"));
        byte[] png = File.ReadAllBytes("Screen1.png");
        // In a PNG, bytes 16–19 and 20–23 hold the big-endian width and height from the IHDR
        // chunk, so this shot is 2560×1440.
        Assert.Equal((2560, 1440), (png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]));
        Assert.Equal(2, Pref("Screen"));
        File.Delete("Screen0.png");
        File.Delete("Screen1.png");
    }

    [Fact]
    public void DebugKeys()
    {
        Level(2);
        // KeypadEnter completes the level at once and brings coins to 200, and Delete then clears
        // every pref.
        Do("key KeypadEnter");
        Assert.True(Shown("levelCompletedScreen"));
        Assert.Equal(200, Pref("Coins"));
        Do("key Delete");
        Assert.Empty(PlayerPrefs.All);
    }

    [Fact]
    public void TextIsTypedLetterByLetter()
    {
        Level(0, 0);
        // StartTexting shows 2 characters at once, 8 after 0.2 s, and all 11 after 0.4 s.
        Do("click objectiveTextTyper StartTexting Hello there");
        Assert.Equal("He", TextOf("objectiveTextTyper"));
        Do("wait 0.2");
        Assert.Equal("Hello th", TextOf("objectiveTextTyper"));
        Do("wait 0.2");
        Assert.Equal("Hello there", TextOf("objectiveTextTyper"));
    }
}
