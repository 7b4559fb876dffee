using UnityEngine;

/// <summary>
/// Hands the movement axes to the player's FPSController while enabled; GameScript turns it off so
/// the player can't move during the brief, pause, fail and clear.
/// </summary>
public class FPSInputControllerMobile : MonoBehaviour
{
    FPSController motor;

    private void Awake()
    {
        motor = GetComponent<FPSController>();
    }

    // Update is called once per frame
    void Update()
    {
        motor.Move(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
    }
}
