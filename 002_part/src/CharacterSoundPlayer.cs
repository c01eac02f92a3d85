/*
 * PlayAnim_1 loads Anim_1 into the MusicLive source and plays it at half volume.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CharacterSoundPlayer : MonoBehaviour
{
	public AudioSource MusicLive;
	public AudioClip Anim_1;

	public void PlayAnim_1()
	{
		MusicLive.clip = Anim_1;
		MusicLive.volume = 0.5f;
		MusicLive.Play();
	}
}
