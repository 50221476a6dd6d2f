/*
 * Instantiates enemyPrefab at spawnPoint1 each time Spawn is called, until curEnemy reaches
 * maxEnemy.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{

    public Transform spawnPoint1;
    public GameObject enemyPrefab;

    public float maxEnemy = 20;

    public float curEnemy;

    public float spawnTimerMin = 5;
    public float spawnTimerMax = 7;

    // Use this for initialization
    void Start()
    {
        curEnemy = 0;
    }

    // Update is called once per frame
    void Update()
    {

        for (float i = 0; i < maxEnemy; i++)
        {

        }
    }

    public void Spawn()
    {
        // Apart from the reset in Start, this class only increments curEnemy, so with the default
        // 20 the twenty-first call spawns nothing.
        if (curEnemy < maxEnemy)
        {
            Instantiate(enemyPrefab, spawnPoint1.position, spawnPoint1.rotation);
            curEnemy++;
        }
    }

}
