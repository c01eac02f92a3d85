using UnityEngine;

public class BuyCoins : MonoBehaviour {

	public AudioSource BuyAudio;
	public AudioClip BuyCoinsPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reassigns the clip before each Play, so BuyCoinsPanel always plays from the start.
	/// </summary>
	public void ShowMusic() {
		BuyAudio.clip = BuyCoinsPanel;
		BuyAudio.Play();
	}
}
