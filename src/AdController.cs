/*
 * Lets any scene hide the ads banner through the Advertisement API.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdController : MonoBehaviour
{
    public void HideBannerAd()
    {
        Advertisement.Banner.Hide();
    }
}
