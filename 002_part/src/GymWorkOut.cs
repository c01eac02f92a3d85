/*
 * Hides the two Tegovi objects when the scene starts and holds inspector references for camera
 * poses, icons and the character. Its coroutine shows MaxPotion for a given number of seconds and
 * then hides it again.
 */
using UnityEngine;
using System.Collections;

public class GymWorkOut : MonoBehaviour 
{

	public CharacterSoundPlayer status {get; private set;}
	
	public GameObject TegIcon;
	public GameObject TrakaIcon;
	public GameObject MaxPotion;
	public GameObject Character;
	public GameObject CameraGym;
	
	
	public Vector3 CameraGymPositionRun;
	public Vector3 CameraGymRotatioRun;
	public Vector3 CameraGymPositionNormal;
	public Vector3 CameraGymRotatioNormal;
	public Vector3 GymRun;
	public Vector3 GymRunRotation;
	public GameObject Tegovi1;
	public GameObject Tegovi2;
	
	void Start () 
	{
		Tegovi1.SetActive(false);
		Tegovi2.SetActive(false);
	}
	
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Inside this coroutine the parameter Time hides UnityEngine.Time.
	/// </summary>
	IEnumerator Potion(float Time)
	{
		MaxPotion.SetActive(true);
		yield return new WaitForSeconds(Time);
		MaxPotion.SetActive(false);
		
	}
	
	
}
