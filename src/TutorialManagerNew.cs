/*
 * Share exposes the tutorial woken last, and BlockEnable its flag.
 */
using UnityEngine;

public class TutorialManagerNew : MonoBehaviour
{
    public static TutorialManagerNew Share;
    public bool BlockEnable;

    void Awake()
    {
        Share = this;
    }
}
