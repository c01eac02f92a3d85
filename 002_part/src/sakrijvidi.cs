using UnityEngine;

public class sakrijvidi : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Requires an active object named "Ads". Methods are reached by name through SendMessage.
	/// </summary>
	public void SakrijBaner()
	{
		GameObject.Find("Ads").SendMessage("BanerceGAsi",string.Empty);
	}
	public void PrikaziBaner()
	{
		GameObject.Find("Ads").SendMessage("Banerce",string.Empty);
	}
}
