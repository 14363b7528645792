/*
 * Retags this spawn point as DisableSpawnPoint while an Obstacle overlaps it and back to
 * SpawnPoint when the obstacle leaves, so tag lookups skip it.
 */
using UnityEngine;

public class SpawnPointManager : MonoBehaviour
{
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Obstacle")
        {
            transform.gameObject.tag = "DisableSpawnPoint";
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Obstacle")
        {
            transform.gameObject.tag = "SpawnPoint";
        }
    }
}
