/*
 * Each frame, moves a pivot onto the player and turns it about Z by speed times the frame time.
 * With a speed of 90, that is 90 degrees per second.
 */
using UnityEngine;

public class OrbitPivotManager : MonoBehaviour
{
    private float angle;
    private float speed;

    public GameObject player;
    public OrbitManager orbitManager;

    // Update is called once per frame
    void Update()
    {
        speed = orbitManager.speed;
        transform.position = player.transform.position;
        angle = Time.deltaTime * speed;
        transform.Rotate(0f, 0f, angle, Space.Self);
    }
}
