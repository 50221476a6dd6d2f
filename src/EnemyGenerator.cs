/*
 * Spawns enemy prefabs around the player on a timer and keeps them in a static list shared by
 * every instance. Awake looks up the player and the map, Start resets the list and starts the
 * spawn loop, and Remove frees a slot under the cap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    public static List<AICharacter> enemies;

    Transform player;

    public bool generate;

    public float spawnDelay;
    public float minSpawnDistance;
    public float maxSpawnDistance;
    public int maxEnemiesCount = 10;

    public GameObject[] enemiesPrefabs;

    Map map;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        map = FindObjectOfType<Map>();
    }

    void Start()
    {
        enemies = new List<AICharacter>();
        StartCoroutine(SpawnEnemies());
    }

    IEnumerator SpawnEnemies()
    {
        while (true)
        {
            // Waits out the delay first, so the first enemy appears spawnDelay seconds after
            // Start.
            yield return new WaitForSeconds(spawnDelay);

            // Pauses spawning while the game menu is in any state other than Normal.
            while (GameMenu.Instance.state != GameMenu.State.Normal)
                yield return null;

            if (generate && enemies.Count < maxEnemiesCount)
            {
                Vector3 spawnPoint = player.position;

                Vector3 rnd = Random.insideUnitSphere;
                // Each horizontal axis is a unit-sphere coordinate scaled by its own random
                // distance, e.g. 0.5 × 20 gives an x offset of 10.
                rnd.x *= Random.Range(minSpawnDistance, maxSpawnDistance);
                rnd.z *= Random.Range(minSpawnDistance, maxSpawnDistance);

                spawnPoint += rnd;
                // The random vertical offset is discarded, and the enemy is placed one unit above
                // the map's highest point at that cell.
                spawnPoint.y = map.GetMaxY((int)spawnPoint.x, (int)spawnPoint.z) + 1;

                GameObject go = Instantiate(enemiesPrefabs[Random.Range(0, enemiesPrefabs.Length)], spawnPoint, Quaternion.identity);
                enemies.Add(go.GetComponent<AICharacter>());
            }
        }
    }

    public void Remove(AICharacter chara)
    {
        enemies.Remove(chara);
    }
}
