/*
 * Keeps a trigger object centred on the player and scaled to the player's lootRange every frame.
 * Each xp-tagged object inside it adds one xp and is destroyed.
 */
using UnityEngine;

public class LootRange : MonoBehaviour
{
    public GameObject player;

    private float radius;

    public PlayerStat playerStat;

    public void Update()
    {
        radius = playerStat.lootRange;
        transform.position = player.transform.position;

        transform.localScale = new Vector2(radius, radius);
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "xp")
        {
            playerStat.xp++;
            Destroy(collision.gameObject);
        }
    }
}
