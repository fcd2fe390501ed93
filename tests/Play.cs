using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share one engine, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the host does: a fresh start, then typed commands.</summary>
public abstract class Play
{
    protected const string Car = "player[0](Clone)";

    protected Play() => Host.Start();

    /// <summary>Loads MainLevel as LevelSelect would, in mission mode (3) or the open world (0).</summary>
    protected static void Level(int id, int mode = 3, int progress = 20)
    {
        PlayerPrefs.SetInt("LevelMode", mode);
        PlayerPrefs.SetInt("CarLevelID", id);
        PlayerPrefs.SetInt("LevelNum1", progress);
        Engine.LoadNow("MainLevel");
        Do("wait 0.1");
    }

    /// <summary>Runs the commands, one a line; returns what they printed.</summary>
    protected static string Do(string commands)
        => string.Join("\n", commands.Split('\n').Select(c => c.Trim()).Where(c => c.Length > 0).Select(Host.Run));

    protected static GameObject Obj(string name) => Host.Find(name);
    protected static T Get<T>(string name) where T : class => Host.Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static bool Shown(string name) => Host.Find(name).activeSelf;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
