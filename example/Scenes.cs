/*
 * Builds each scene's objects when Engine.LoadNow calls Build through its hook. Build clears the
 * name table and lets Menu, LevelSelection or MainLevel create named objects and set their fields.
 * It then wires every script's still-empty public object fields to objects named after those
 * fields. O and C look names up in that table, so every call with the same name lands on one
 * object, and C adds a component only once per exact type. Hidden decides which objects start
 * inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Invector;
using Invector.CharacterController;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The scenes of the build list, made in code as the Unity editor would load them: every object a
/// script's field names is made and filled in, named after that field (objects with a script are
/// named after the script, array elements field[i]), so a name shared by several scripts is one object.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host loads element 0 at start. A scene's build index is its place here, and every name other
    /// than the first two builds MainLevel.
    /// </summary>
    public static readonly string[] BuildList = { "CanvasScene", "Level Selection", "MainLevel", "MainLevelNight" };

    /// <summary>Objects that start inactive, by name (an array's elements by the array's name).</summary>
    static readonly HashSet<string> Hidden = new HashSet<string> {
        "nameDialouge", "nameInput", "okButton", "inappScreen", "yesRewardedVideo", "noRewardedVideo", "unlockAll",
        "yesUnlockedAll", "removeAds", "yesRemoveAds", "inappFailed", "CarSelect", "LevelSelect", "SelectionMood",
        "characters", "charactersInfo", "Shop", "Loading", "loading", "levelsBG", "gameObjectiveScreen",
        "gameObjectivePanelWithoutCutScene", "gameObjectivePanelWithCutScene", "objectiveButtonSBG", "rewardVideoBtn",
        "messageImg", "fadeImg", "gamePauseScreen", "levelCompletedScreen", "gameRateScreen", "levelFailScreen",
        "skipLevel", "yesSkipLevel", "doubleReward", "yesDoubleReward", "yesGameplayAd", "noGameplayAd", "loadingAd",
        "levels", "OpenWorld", "plane", "enemyWaveSystem", "Don", "panel", "acceptButton", "wholeLevel", "players", "Levels" };

    /// <summary>
    /// Maps each name to its object for the scene being built. It is replaced at each Build, so
    /// names never carry over from the previous scene.
    /// </summary>
    static Dictionary<string, GameObject> made;
    /// <summary>
    /// 0.2 s of mono sound (8820 samples at 44100 Hz), given to every AudioSource that C adds.
    /// </summary>
    static readonly AudioClip click = AudioClip.Create("click", 8820, 1, 44100, false);

    public static void Build(string scene)
    {
        made = new Dictionary<string, GameObject>();
        if (scene == "CanvasScene") Menu();
        else if (scene == "Level Selection") LevelSelection();
        else MainLevel(scene == "MainLevelNight");
        // made.Values is copied first because wiring creates objects. Scripts on objects created
        // during wiring are not wired themselves, and the empty suffix maps each field to its own
        // name.
        foreach (MonoBehaviour script in made.Values.ToList().SelectMany(g => g.GetComponents<Component>()).OfType<MonoBehaviour>())
            Wire(script, "");
    }

    static void Menu()
    {
        C<AdsManager>("AdsManager");
        C<MainMenu>("MainMenu");
        C<AudioSource>("buttonAS");
        C<AudioSource>("musicAS");
        C<InputField>("nameInput");
        var cars = C<CarSelect>("CarSelect");
        cars.characters = Array("characters", 5);
        cars.charactersInfo = Array("charactersInfo", 5);
        // Prices follow the same index as characters: characters[3] costs 2000.
        cars.characterPrices = new[] { 0, 500, 1000, 2000, 3000 };
        cars.whatToShowAfterSelect = O("LevelSelect");
        cars.whatToHideAfterSelect = O("CarSelect");
        // This is the same object that whatToShowAfterSelect points to above, since both use the
        // name LevelSelect, and it starts hidden.
        C<LevelSelect>("LevelSelect").Locks = Array("Locks", 20);
        C<SelectionMood>("SelectionMood").LevelNameNight = "MainLevelNight";
        C<SenstivitySettings>("SenstivitySettings");
        C<CarControlsSettings>("CarControlsSettings");
        C<OnOffManager>("OnOffManager");
        C<HideItem>("HideItem");
        C<SettingAlphaObjective>("SettingAlphaObjective").c = new Color(1, 1, 1, 0.5f);
        C<RotateCustom>("RotateCustom").transform.position = new Vector3(0, 0, 5);
    }

    static void LevelSelection()
    {
        C<LevelSelectionWorld>("LevelSelectionWorld").player = CarPrefabs();
        O("playerInsPos").transform.position = new Vector3(0, 0, -20);
        C<SelectedCharacter>("SelectedCharacter").players = Array("players", 5);
        C<Text>("NameLoader");
        C<NameLoader>("NameLoader");
        // Each Levels[i] object also gets a SelectionMood with temp = i, so Levels[3] holds temp
        // 3.
        GameObject[] levels = C<LevelLoader1>("LevelLoader1").Levels = Array("Levels", 20);
        for (int i = 0; i < levels.Length; i++)
        {
            var point = C<SelectionMood>(levels[i].name);
            point.temp = i;
            point.LevelNameNight = "MainLevelNight";
        }
    }

    static void MainLevel(bool night)
    {
        // One set of five car prefabs is shared by every level manager and by the open world.
        GameObject[] cars = CarPrefabs();
        C<GameStateManager>("GameStateManager");
        C<AudioSource>("GameStateManager");
        var loader = C<LevelLoader>("LevelLoader");
        loader.levels = Array("levels", 20);
        for (int i = 0; i < loader.levels.Length; i++)
        {
            string level = loader.levels[i].name;
            C<Test>(level).getlevelObj = "The runner got away with the bag!";
            // Numbered from 1: levels[0] says Level 1.
            string objective = "Level " + (i + 1) + ": drive to the finish point.";
            // levels[5] gets the wave manager instead, untimed, plus an enemyWaveSystem object
            // that starts hidden.
            if (i == 5)
            {
                var waves = C<LevelManager1>(level);
                (waves.player, waves.objective, waves.levelCash, waves.useTime, waves.minutes, waves.seconds) = (cars, objective, 100 + 50 * i, false, 0, 59);
                C<EnemyScript>("enemyWaveSystem");
                continue;
            }
            // Cash grows by 50 per level: levels[0] pays 100 and levels[19] pays 1050. The timed
            // ones run 1:30.
            var manager = C<LevelManager>(level);
            (manager.player, manager.objective, manager.levelCash, manager.minutes, manager.seconds) = (cars, objective, 100 + 50 * i, 1, 30);
            // Every fourth level is untimed: i = 3, 7, 11, 15 and 19.
            manager.useTime = i % 4 != 3;
            // Cut scenes play at levels[1] and levels[6]; only the one at levels[6] must be
            // watched.
            manager.haveCutScene = i == 1 || i == 6;
            manager.mustWatchCutScene = i == 6;
        }
        C<BoxCollider>("plane").tag = "Plane";
        O("playerSpawnPosition").transform.position = new Vector3(0, 0, -10);
        var world = C<OpenWorld>("OpenWorld");
        loader.openWorld = world.gameObject;
        world.msg = "Explore the city and find a mission.";
        world.player = cars;
        // These are playerSpawnPosition[0] to [2], separate from the playerSpawnPosition object
        // placed above; the loop below puts them at x = 0, 30 and 60.
        world.playerSpawnPosition = Array("playerSpawnPosition", 3).Select(g => g.transform).ToArray();
        for (int i = 0; i < 3; i++) world.playerSpawnPosition[i].position = new Vector3(30 * i, 0, 0);

        var mission = C<MissionLoader>("MissionLoader");
        mission.levelName = "Level Selection";
        mission.objectives = Enumerable.Range(1, 10).Select(n => "Mission " + n + ": bring the car to the garage.").ToArray();
        C<MeshRenderer>("MissionLoader");
        C<BoxCollider>("MissionLoader").transform.position = new Vector3(50, 0, 50);
        C<LoadLevelInOpenWorld>("LoadLevelInOpenWorld").levelNumber = 4;
        C<BoxCollider>("LoadLevelInOpenWorld").transform.position = new Vector3(-50, 0, 50);

        // One bullet prefab serves both enemies. The first Enemy call adds its Rigidbody and the
        // second fetches it, so the two calls must stay in this order.
        var bullet = Engine.Prefab("bullet");
        bullet.AddComponent<SphereCollider>();
        bullet.AddComponent<PlayerHealthReduceWithEnemyBullet>();
        bullet.AddComponent<NewBullet>();
        Enemy("EnemyAI", "", new Vector3(0, 0, 40), bullet.AddComponent<Rigidbody>());
        Enemy("EnemyAI2", "2", new Vector3(8, 0, 42), bullet.GetComponent<Rigidbody>());

        C<HumanDeath>("HumanDeath").transform.position = new Vector3(5, 0, 5);
        C<v_AIMotor>("HumanDeath");
        C<Rigidbody>("HumanDeath");
        C<AudioSource>("HumanDeath");
        C<CapsuleCollider>("HumanDeath");
        // Each hitter is tagged with its own name and given a BoxCollider, so the enter and exit
        // commands find a collider to pass.
        foreach (string hitter in new[] { "Ball", "Vehicle", "PoliceCar", "myBullet", "Motorcycle", "CarTraffic", "Runner", "BombCar" })
        {
            O(hitter).tag = hitter;
            C<BoxCollider>(hitter);
        }

        C<AIContoller>("AIContoller");
        C<MapCanvasController>("MapCanvasController");
        C<vControlAimCanvas>("vControlAimCanvas");
        C<GameUI>("GameUI");
        // Set here because Wire skips fields named target.
        C<SmoothFollow>("SmoothFollow").target = O("target").transform;
        C<FPSDisplay>("FPSDisplay");
        C<ScreenShot>("ScreenShot").quality = 2;
        C<Light>("sun").enabled = !night;
    }

    static void Enemy(string name, string suffix, Vector3 at, Rigidbody bullet)
    {
        // suffix keeps the second enemy's objects apart: with suffix 2, each wired field f maps to
        // the object f2, and its emitter is particals[0]2.
        var enemy = C<EnemyAI>(name);
        enemy.gameObject.tag = "Enemy";
        enemy.transform.position = at;
        C<Animator>(name);
        enemy.agent = C<NavMeshAgent>(name);
        enemy.isPlayerShootMe = false;
        C<splineMove>(name);
        C<CapsuleCollider>(name);
        enemy.maxHealth = 100;
        enemy.bullet = bullet;
        enemy.particals = new[] { C<EllipsoidParticleEmitter>("particals[0]" + suffix) };
        enemy.Enmeyclip = new[] { AudioClip.Create("Enmeyclip[0]", 22050, 1, 44100, false) };
        C<TakeDamge>(name).enemey = enemy;
        O("bulletSpawner" + suffix).transform.position = at + Vector3.up;
        // Wired here with the suffix, before Build's own pass. That pass skips fields already set,
        // so these keep the suffixed objects, while the other scripts on the enemy object are
        // wired later with no suffix.
        Wire(enemy, suffix);
    }

    /// <summary>The car prefabs, tagged Player: outside the scene until a script instantiates one.</summary>
    static GameObject[] CarPrefabs() => Enumerable.Range(0, 5).Select(i =>
    {
        // Prefabs are never entered in made, so Wire never reaches them, and each call makes five
        // new ones, player[0] to player[4].
        GameObject car = Engine.Prefab("player[" + i + "]");
        car.tag = "Player";
        car.AddComponent<vCharacter>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        return car;
    }).ToArray();

    /// <summary>Fills each unset object field of a script with the scene object named after the field.</summary>
    static void Wire(MonoBehaviour script, string suffix)
    {
        // Only public instance fields are filled, and a field already set keeps its value.
        // GameObject and component fields get the object named field + suffix, made if it is
        // missing. AudioClip fields get a new 1 s clip and Sprite fields a named Sprite. Other
        // types, arrays included, stay unset.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // player and target are found or set at run time.
            if (f.GetValue(script) != null || f.Name == "player" || f.Name == "target") continue;
            string name = f.Name + suffix;
            Type t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(script, O(name));
            else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(script, C(t, name));
            else if (t == typeof(AudioClip)) f.SetValue(script, AudioClip.Create(name, 44100, 1, 44100, false));
            else if (t == typeof(Sprite)) f.SetValue(script, new Sprite { name = name });
        }
    }

    static GameObject O(string name)
    {
        if (!made.TryGetValue(name, out GameObject g))
        {
            made[name] = g = new GameObject(name);
            // Hidden is checked against the part before [, so levels[7] starts inactive because
            // levels is listed. The lookup is case-sensitive, so levels and Levels are listed
            // apart.
            g.SetActive(!Hidden.Contains(name.Split('[')[0]));
        }
        return g;
    }

    static GameObject[] Array(string field, int count)
        => Enumerable.Range(0, count).Select(i => O(field + "[" + i + "]")).ToArray();

    static T C<T>(string name) where T : Component, new() => (T)C(typeof(T), name);

    /// <summary>The named object's component of that type, added if it has none.</summary>
    static Component C(Type t, string name)
    {
        GameObject g = O(name);
        if (t == typeof(Transform)) return g.transform;
        // Only an exact type match counts, so a field typed as a base class gets a new component
        // of that base type even when a subclass is already present.
        Component c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType() == t);
        if (c != null) return c;
        // AddComponent is called through reflection because the type is known only at run time.
        c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(g, null);
        if (c is TextTyper) g.AddComponent<Text>();
        if (c is AudioSource source) source.clip = click;
        return c;
    }
}
