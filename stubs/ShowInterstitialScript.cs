// Stand-in for the ad network's interstitial script on the menu: no ads are shown here.
using UnityEngine;

public class ShowInterstitialScript : MonoBehaviour
{
    public void LoadInterstitialButtonClicked() => Debug.Log("interstitial asked for");
}
