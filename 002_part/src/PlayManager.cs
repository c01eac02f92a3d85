/*
 * Keeps a 0–100 value. IncValue raises it by 1 every incSpeed seconds, up to incValue times, and
 * adds 1 XP per step. DecValue lowers it by 1 every decSpeed seconds until it reaches 0. The
 * running flags stop duplicate coroutines. Start also zeroes "valuePlay" in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class PlayManager : MonoBehaviour
{

	public float value;
	public float incValue;
	public float incSpeed;
	public float decSpeed;

	public bool incValueCoroutineIsRunning;
	public bool decValueCoroutineIsRunning;

	public Coroutine IncValueCorutine;
	public Coroutine DecValueCorutine;
	
	public float addHapienesGame = 0;
	
	void Start ()
	{
		addHapienesGame = PlayerPrefs.GetFloat("valuePlay",addHapienesGame);
		DecPlayValue();
		StartCoroutine(WaithforHapp(0.5f));
	}

	public IEnumerator IncValue()
	{
		incValueCoroutineIsRunning = true;

		// Example: value 98 and incValue 5 reach 100 after two steps and 2 XP; the remaining
		// iterations pass without waiting.
		for(int i = 0; i < incValue; i++)
		{
			if(value < 100)
			{
				value += 1;
				PlayerPrefs.Save();
				Managers.Level.addXp(1);

				yield return new WaitForSeconds(incSpeed);
			}
		}
		incValueCoroutineIsRunning = false;
	}

	public IEnumerator DecValue()
	{
		decValueCoroutineIsRunning = true;

		while(value > 0)
		{
			value -= 1;
			PlayerPrefs.Save();
			yield return new WaitForSeconds(decSpeed);
		}
		decValueCoroutineIsRunning = false;
	}

	
	public void IncPlayValue()
	{
		// A request that arrives while an increase is running is dropped.
		if(!incValueCoroutineIsRunning)
		{
			StartCoroutine(IncValue());
		}

		if(!decValueCoroutineIsRunning)
		{
			DecPlayValue();
		}
	}

	public void DecPlayValue()
	{
		if(!decValueCoroutineIsRunning)
		{
			StartCoroutine(DecValue()); 
		}
		PlayerPrefs.Save();
	}
	
	public IEnumerator WaithforHapp(float time)
	{
		// The reset happens before the wait.
		addHapienesGame =0;
		PlayerPrefs.SetFloat("valuePlay",addHapienesGame);
		yield return new WaitForSeconds(time);
	}
}
