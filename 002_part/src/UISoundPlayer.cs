/*
 * Plays the confirmation or coin clip through this object's AudioSource at half volume. Each call
 * replaces the clip, so a new sound cuts off the one playing.
 */
using UnityEngine;

public class UISoundPlayer : MonoBehaviour
{
    public AudioClip ConfirmationSound;
    public AudioClip CoinSound;
    public AudioClip NextRoom;

    private AudioSource _GlobalSoundSource;

    public void Awake()
    {
        _GlobalSoundSource = GetComponent<AudioSource>();
    }


    public void PlayConfirmationSound()
    {
        _GlobalSoundSource.clip = ConfirmationSound;
        _GlobalSoundSource.volume = 0.5f;
        _GlobalSoundSource.Play();
    }

    public void PlayCoinSound()
    {
        _GlobalSoundSource.clip = CoinSound;
        _GlobalSoundSource.volume = 0.5f;
        _GlobalSoundSource.Play();
    }
}
