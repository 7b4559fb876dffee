/*
 * Keeps this object over the player after each frame's movement, at its own height, pitched 90
 * degrees and turned with the player's yaw.
 */
using UnityEngine;

public class Minimap : MonoBehaviour
{
    public Transform Player;
    // Update is called once per frame
    void LateUpdate()
    {
        if (Player != null)
        {
            Vector3 newPosition = Player.position;
            newPosition.y = transform.position.y;
            transform.position = newPosition;
            transform.rotation = Quaternion.Euler(90f, Player.eulerAngles.y, 0);

        }
    }
}
