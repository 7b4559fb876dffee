using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's time down in game time while timer is on, shows the whole seconds left, and
/// fails the player when the time runs out.
/// </summary>
public class Timer : MonoBehaviour
{
    /// <summary>
    /// Static so GameScript can stop and start the count without a reference.
    /// </summary>
    public static bool timer;
    public float totalTime;
    public Text timerText;
    public GameScript gameScript;

    // Update is called once per frame
    void Update()
    {
        // The time stays at 0 once it is out, so failFunction is called only once.
        if (timer && totalTime > 0)
        {
            totalTime -= Time.deltaTime;
            if (totalTime <= 0)
            {
                totalTime = 0;
                gameScript.failFunction();
            }
            timerText.text = ((int)totalTime).ToString();
        }
    }
}
