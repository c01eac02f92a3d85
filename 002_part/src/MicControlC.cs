/*
 * Lets the player mute or unmute the game and record a short microphone clip to play back. The
 * choice is stored in PlayerPrefs under "Sound1": 1 means audible and 2 means muted. Start reads
 * that value back into the toggle. ToogleSound applies the toggle state to the mixer and saves it.
 * Recodring runs the record-then-play coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

[RequireComponent(typeof(AudioSource))]
public class MicControlC : MonoBehaviour
{
    public Toggle isSoundOn;

    public AudioMixer mixer;

    private Microphone MicIn;

    /// <summary>
    /// Static, so every instance shares one value. Values other than 1 or 2, such as 0 before
    /// anything is saved, leave the toggle in its scene state.
    /// </summary>
    public static float SoundSave;

    public bool IsSound;
    public int Time;
    // Use this for initialization
    void Start()
    {
        SoundSave = PlayerPrefs.GetFloat("Sound1", SoundSave);

        if (SoundSave == 1f)
        {
            isSoundOn.isOn = false;
        }

        else if (SoundSave == 2f)
        {
            isSoundOn.isOn = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Toggle off means sound on: this stores 1 and sets MasterVolume to -3.9 dB. Toggle on stores
    /// 2 and sets -80 dB, which silences the mix.
    /// </summary>
    public void ToogleSound()
    {
        if (isSoundOn.isOn == false)
        {
            IsSound = true;
            Debug.Log("test");
            SoundSave = 1;
            PlayerPrefs.SetFloat("Sound1", SoundSave);
            mixer.SetFloat("MasterVolume", -3.9f);
        }

        else
        {
            IsSound = false;
            Debug.Log("test1");
            SoundSave = 2;
            PlayerPrefs.SetFloat("Sound1", SoundSave);
            mixer.SetFloat("MasterVolume", -80f);
        }
    }

    IEnumerator save(float time)
    {

        AudioSource aud = GetComponent<AudioSource>();
        // Records a looping clip from the device named "Built-in Microphone", with a 10 s buffer
        // at 44100 Hz, straight into this object's AudioSource.
        aud.clip = Microphone.Start("Built-in Microphone", true, 10, 44100);
        yield return new WaitForSeconds(3);
        Microphone.End("Built-in Microphone");
        // Recodring passes 0, so playback starts as soon as the 3 s recording is stopped.
        yield return new WaitForSeconds(time);
        aud.Play();

        Time = 0;

    }

    public void Recodring()
    {
        Debug.Log("test");

        StartCoroutine(save(0));
    }
}
