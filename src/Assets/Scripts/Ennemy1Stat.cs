/*
 * Holds one enemy's health and contact damage. When its life reaches zero it drops an xp pickup
 * and destroys itself. A collider tagged BasicAttack entering its trigger takes life away. On
 * Start it writes its own spawnSpeed into the scene's SpawnEnnemyManager, so the enemy that
 * started most recently sets the spawn interval.
 */
using UnityEngine;

public class Ennemy1Stat : MonoBehaviour
{
    public float life;
    public float atk;
    public float spawnSpeed;

    public SpawnEnnemyManager spawnEnnemyManager;
    public PlayerStat playerStat;
    public GameObject xp;
    public Collider2D col;

    // Start is called before the first frame update
    public void Start()
    {
        spawnEnnemyManager = GameObject.Find("SpawnEnnemyManager").GetComponent<SpawnEnnemyManager>();
        spawnEnnemyManager.ennemyTimeSpawn = spawnSpeed;
    }

    // Update is called once per frame
    public void Update()
    {
        if (life <= 0)
        {
            Instantiate(xp, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }

        col = GameObject.Find("Player").GetComponent<Collider2D>();
        Physics2D.IgnoreCollision(col, GetComponent<Collider2D>());
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "BasicAttack")
        {
            playerStat = GameObject.Find("Player").GetComponent<PlayerStat>();
            // Damage is the player's base attack times the spell multiplier: an atkPlayer of 10
            // and an atkSpell of 1.2 remove 12 life per hit.
            life -= playerStat.atkPlayer * playerStat.atkSpell;
        }
    }
}
