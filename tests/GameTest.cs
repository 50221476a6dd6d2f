/*
 * Shared base for the test classes. Its constructor resets the host, turns debug mode off,
 * registers the scenes and seeds Random with 7, so rolls repeat from run to run. Load gives a
 * scene 0.2 seconds to start before a test touches it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine, PlayerPrefs and the game's statics are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.debug = false;
        Scenes.Register();
        Random.InitState(7);
    }

    protected static void Load(int scene, bool enemies = false)
    {
        Host.LoadScene(scene);
        Host.Run(0.2f);
        // Only game scenes, above 0, have their generator switched, and it stays off unless a test
        // asks for enemies.
        if (scene > 0)
            Get<EnemyGenerator>().generate = enemies;
    }

    protected static T Get<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static int Count(string name) => Host.Objects.Count(g => g.name == name);
    protected static void Click(string name) => Program.Click(name);

    protected static AICharacter Spawn(float x, float z)
    {
        var enemy = Object.Instantiate(Get<EnemyGenerator>().enemiesPrefabs[0], new Vector3(x, 1, z), Quaternion.identity);
        // One frame at 60 per second lets the new enemy start before it is returned.
        Host.Run(1f / 60);
        return enemy.GetComponent<AICharacter>();
    }
}
