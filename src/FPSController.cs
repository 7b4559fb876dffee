using UnityEngine;

/// <summary>
/// The player's motor: moves the player along its heading by the input it is handed, at its speed
/// times the boost.
/// </summary>
public class FPSController : MonoBehaviour
{
    public float speed = 6f;
    Vector3 input;
    float boost = 1f;

    public void Move(float horizontal, float vertical)
    {
        input = new Vector3(horizontal, 0, vertical);
    }

    /// <summary>
    /// Holds for the current frame only, so a lasting boost is applied again every frame.
    /// </summary>
    public void Boost(float factor)
    {
        boost = factor;
    }

    // LateUpdate runs after every Update has handed this frame's input and boost.
    void LateUpdate()
    {
        transform.position += transform.rotation * input * (speed * boost * Time.deltaTime);
        input = new Vector3(0, 0, 0);
        boost = 1f;
    }
}
