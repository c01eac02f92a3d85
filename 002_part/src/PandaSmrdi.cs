/*
 * On a click, unless arrangement mode is active, switches MusicLive to the Anim_1 clip at half
 * volume and plays it together with the "panda" animation.
 */
using UnityEngine;



[RequireComponent(typeof(AudioSource))]
public class PandaSmrdi : MonoBehaviour {
    public AudioSource MusicLive;
    public AudioClip Anim_1;
    public Animator _anim;
    

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public void OnMouseDown()
    {
        if (!Managers.Arrangement.isActiveArrangment)
        {
            MusicLive.clip = Anim_1;
            MusicLive.volume = 0.5f;
            _anim.Play("panda");
            MusicLive.Play();
        }
    }
}
