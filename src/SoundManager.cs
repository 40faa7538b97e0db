/*
 * Plays clips as one-shots through the AudioSource on its own object; the last instance to wake
 * becomes current, and its Awake must run before any play call.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager current;
    public AudioClip HitFireSound;
    public AudioClip BombExplosionSound;
    AudioSource audioSource;

    void Awake()
    {
        current = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }

    public void PlayHitFireSound()
    {
        PlaySound(HitFireSound);
    }

    public void PlayBombExplosionSound()
    {
        PlaySound(BombExplosionSound);
    }
}
