/*
 * Plays button sounds as one-shots on its own AudioSource, reached through the static instance
 * that Awake sets.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour
{
    public static BackgroundMusicController instance;

    void Awake()
    {
        instance = this;
    }

    public void playButtonSound(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
