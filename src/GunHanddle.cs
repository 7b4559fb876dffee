using UnityEngine;

/// <summary>
/// Shows only the gun model at GunIndex among the player's guns.
/// </summary>
public class GunHanddle : MonoBehaviour
{
    public int GunIndex;
    public GameObject[] Guns;

    // Checked every frame, so an index that GameScript sets in its Start shows at once.
    void Update()
    {
        for (int i = 0; i < Guns.Length; i++)
        {
            Guns[i].SetActive(i == GunIndex);
        }
    }
}
