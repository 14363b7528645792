using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public GameObject player;
    public int offset;

    // Update is called once per frame
    void Update()
    {
        // Follows the player's x and y; z stays fixed at offset.
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y, offset);
    }
}
