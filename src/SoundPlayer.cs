/*
 * Keeps the last awakened player in Instance and plays each clip once through its AudioSource.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;

    AudioSource audioSourceLink;

    void Awake()
    {
        Instance = this;
        audioSourceLink = GetComponent<AudioSource>();
    }

    public void Play(AudioClip clip)
    {
        audioSourceLink.PlayOneShot(clip);
    }
}
