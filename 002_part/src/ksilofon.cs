using UnityEngine;


/// <summary>
/// RequireComponent makes Unity add an AudioSource when this component is added.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ksilofon : MonoBehaviour {
    public AudioClip C5;
    public AudioClip D5;
    public AudioClip E5;
    public AudioClip F5;
    public AudioClip G5;
    public AudioClip A5;
    public AudioClip H5;
    public AudioClip C6;

    public AudioSource Ksilofon;

	// Use this for initialization
	void Start () {
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
