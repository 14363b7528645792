/*
 * Holds the movement, combat and loot values that the other scripts read. It starts life at its
 * maximum and loads the Menu scene once life is zero or below. Each stay callback from an
 * enemy-tagged trigger subtracts that enemy's atk. BasicAttack drives an animator flag on a timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerStat : MonoBehaviour
{
    public float speed;
    public float jumpPower;
    public float maxLifePlayer;
    public float lifePlayer;
    public float atkPlayer;
    public float atkSpell;
    public float atkSpeed;

    public float lootRange;

    public int xp;
    public int level;

    public Animator animatorBasicAttack;

    private float atkTimer;

    public void Start()
    {
        lifePlayer = maxLifePlayer;
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "ennemy")
        {
            Ennemy1Stat ennemy1Stat = collision.GetComponent<Ennemy1Stat>();
            lifePlayer -= ennemy1Stat.atk;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (lifePlayer <= 0)
        {
            SceneManager.LoadScene("Menu");
        }
        BasicAttack();
    }

    public void BasicAttack()
    {
        // With an atkSpeed of 0.5, the flag is true for roughly one frame every half second and
        // false otherwise.
        if (atkTimer >= atkSpeed)
        {
            animatorBasicAttack.SetBool("BasicAttack", true);

            atkTimer = 0;
        }
        else
        {
            animatorBasicAttack.SetBool("BasicAttack", false);
        }
        atkTimer += Time.deltaTime;
    }
}
