/*
 * Keeps play and eat values across sessions with a save timestamp. Losing focus or being disabled
 * stores the time and both values. Regaining focus subtracts elapsed seconds divided by decSpeed
 * from each value, clamps them to 0–100 and restarts the drains. On a first launch the character
 * is placed in the living room instead. OnEnable repeats the load and init after 0.1 s when
 * Loading.isFocus1 is set.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour, IGameManager 
{
	public ManagerStatus status {get; private set;}
	public Animator anim;
	public GameObject eatCollider;
	public bool isAwake;
	public PlayManager play;
	public EatManager eat;
	
	private int _timeOnAwake;
	private int _timeOnSave;
	private float _timePassed;

	private bool isFocus = false;

	public void Startup()
	{
		// Both components are looked up on this GameObject, and this has to happen before
		// AutoLoadPlayerPrefs, which writes to them.
		play = GetComponent<PlayManager>();
		eat = GetComponent<EatManager>();
		
		AutoLoadPlayerPrefs();
		
		status = ManagerStatus.Started;
		
		AutoLoadPlayerPrefs();
	}

	public void OnEnable()
	{	
		StartCoroutine(Waith(0.1f));
	}



	public void OnApplicationFocus(bool focus)
	{
		if (focus) 
		{
			isFocus = focus;
			Init();
		}		
		
		if (!focus) 
		{
			DeInit();
		}
		

	}

	void OnDisable()
	{
		DeInit();
	}

	void Init()
	{
		if(!PlayerPrefs.HasKey("firstLaunch"))
		{
			Managers.Room.Character.transform.position = Managers.Room.CharacterLivingRoomPostion;
			isAwake = true;
		}
		else
		{
		// When no timestamp was ever saved, _timeOnSave is 0, so the elapsed time is every second
		// since 2000 and both values clamp to 0.
		_timeOnAwake = DateTimeNowInSec();
		
		_timePassed = _timeOnAwake - _timeOnSave;
		
		// Example: saved 1000 s ago with decSpeed 10, the value drops by 100 and clamps to 0.
		play.value -= (_timePassed / play.decSpeed);
		play.value = Mathf.Clamp(play.value, 0.0f, 100);
		
		eat.value -= (_timePassed / eat.decSpeed);
		eat.value = Mathf.Clamp(eat.value, 0.0f, 100);
		}
		// Each drain starts only if it is not already running.
		play.DecPlayValue();
		eat.DecEatValue();
	}
	
	void DeInit()
	{
		// The timestamp is taken first so that it is saved along with the values.
		_timeOnSave = DateTimeNowInSec();
	
		AutoSavePlayerPrefs();
	}

	int DateTimeNowInSec()
	{
		// Seconds counted from a fixed date, so a gap that crosses a month end stays positive.
		return (int)(System.DateTime.Now - new System.DateTime(2000, 1, 1)).TotalSeconds;
	}
	
	IEnumerator InitCo(float Time)
	{
		yield return new WaitForSeconds(0.1f);
		Init();
	}

	IEnumerator DeInitCo(float Time)
	{ 
		yield return new WaitForSeconds(0.0f);
		Debug.Log("CoRutina");
		DeInit();
	}

	//Auto save player prefs pre metode Save(); Ovde ubacujete sve PlayerPrefs koje zelite da sacuvate
	public void AutoSavePlayerPrefs()
	{
		PlayerPrefs.SetInt("timeOnSave",_timeOnSave);
		PlayerPrefs.SetFloat("playValue",play.value);
		PlayerPrefs.SetFloat("eatValue",eat.value);
		PrefsManager.SetBool("isAwake",isAwake);
		
		PlayerPrefs.Save();
	}

	//Auto save player prefs pre metode Load(); Ovde ubacujete sve PlayerPrefs koje zelite da ucitate
	public void AutoLoadPlayerPrefs()
	{
		_timeOnSave = PlayerPrefs.GetInt("timeOnSave");
		play.value = PlayerPrefs.GetFloat("playValue");
		eat.value = PlayerPrefs.GetFloat("eatValue");
		isAwake = PrefsManager.GetBool("isAwake");
	}
	
	IEnumerator WaithLoad(float time)
	{
		yield return new WaitForSeconds(time);
	}
	
	public IEnumerator Waith(float Time)
	{
		yield return new WaitForSeconds(Time);
		// The reload and the elapsed-time step run only when this flag is set.
		if (Loading.isFocus1)  {
		AutoLoadPlayerPrefs();
		Init();
		}
		
	}
}
