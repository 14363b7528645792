/*
 * Counts elapsed time, shows it as whole seconds, and picks an enemy prefab index from 0 to 3 by
 * 30-second band. SpawnEnnemy spawns at a random SpawnPoint-tagged object when its timer is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnEnnemyManager : MonoBehaviour
{
    public GameObject[] spawnPoint;

    public GameObject[] ennemy;

    public Text textTime;

    public float ennemyTimeSpawn;
    private float timeSpawn;

    public float time;

    public void Start()
    {
        time = 0.5f;
    }

    private void Update()
    {
        time += Time.deltaTime;

        textTime.text = time.ToString("00");

        // From 120 seconds onward no band matches, so spawning stops.
        if (time < 30)
        {
            SpawnEnnemy(0);
        }
        if (time > 30 && time < 60)
        {
            SpawnEnnemy(1);
        }
        if (time > 60 && time < 90)
        {
            SpawnEnnemy(2);
        }
        if (time > 90 && time < 120)
        {
            SpawnEnnemy(3);
        }

    }

    public void SpawnEnnemy(int ennemySelection)
    {
        // timeSpawn is zero on the first call and after each reset past ennemyTimeSpawn, so that
        // is when one enemy spawns. Spawn points are looked up again each time because
        // SpawnPointManager retags blocked ones.
        if (timeSpawn == 0)
        {
            spawnPoint = GameObject.FindGameObjectsWithTag("SpawnPoint");
            int spawnPointSelection = Random.Range(0, spawnPoint.Length);

            Vector3 posToSpawn = new Vector3(spawnPoint[spawnPointSelection].transform.position.x, spawnPoint[spawnPointSelection].transform.position.y, 0);
            Instantiate(ennemy[ennemySelection], posToSpawn, Quaternion.identity);
        }
        timeSpawn += Time.deltaTime;
        if (timeSpawn > ennemyTimeSpawn)
        {
            timeSpawn = 0;
        }
    }
}
