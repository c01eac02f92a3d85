/*
 * Holds inspector references to four room lights; Awake does nothing.
 */
using UnityEngine;

public class LightsManager : MonoBehaviour
{
	public GameObject LightLivingRoom;
	public GameObject LightKitchen;
	public GameObject LightWC;
	public GameObject LightBedRoom;

	void Awake ()
	{
	
	}

}
