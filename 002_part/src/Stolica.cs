using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Stolica : MonoBehaviour
{
    public AudioSource MusicLive;
    public AudioClip Anim_1;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnMouseDown()
    {
        // Clicks are ignored during arrangement mode.
        if (!Managers.Arrangement.isActiveArrangment)
        {
            MusicLive.clip = Anim_1;
            MusicLive.volume = 0.5f;
            MusicLive.Play();
        }
    }
}
