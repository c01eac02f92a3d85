/*
 * Records the microphone into a looping one-second clip and, every frame, copies the whole
 * recording, multiplied by power, into the clip the audio source plays. Start must run before
 * Update, which reads audioClip and samples.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class MicrophoneRepeat : MonoBehaviour
{
	public AudioSource audioSource;
	public float power;
	private float[] samples;
	private AudioClip audioClip;
	public virtual void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		audioClip = Microphone.Start(string.Empty, true, 1, 44100);
		audioSource.clip = AudioClip.Create(string.Empty, 44100, 1, 44100, false, false);
		audioSource.Play();
		samples = new float[audioClip.samples * audioClip.channels];
	}

	public virtual void Update()
	{
		audioClip.GetData(samples, 0);
		for (int index = 0; index < samples.Length; index++)
		{
			// A power of 2 doubles each sample's amplitude; 0 silences playback.
			samples[index] = samples[index] * power;
		}
		audioSource.clip.SetData(samples, 0);
	}

	public virtual void Main()
	{
	}
}
