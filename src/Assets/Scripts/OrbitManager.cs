/*
 * When an enemy-tagged collider enters this orbiting trigger, the enemy loses atk times the
 * player's atkSpell. OrbitPivotManager reads speed as its rotation rate.
 */
using UnityEngine;

public class OrbitManager : MonoBehaviour
{
    public float speed;
    public float atk;

    private Ennemy1Stat ennemy1Stat;
    private PlayerStat playerStat;

    public void OnTriggerEnter2D(Collider2D col)
    {
        playerStat = GameObject.Find("Player").GetComponent<PlayerStat>();

        if (col.tag == "ennemy")
        {
            ennemy1Stat = col.GetComponent<Ennemy1Stat>();
            ennemy1Stat.life -= (atk * playerStat.atkSpell);
        }
    }
}
