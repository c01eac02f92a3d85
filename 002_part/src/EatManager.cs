using UnityEngine;
using System.Collections;

public class EatManager : MonoBehaviour
{
	
	[HideInInspector]
	public float value;
	public float incValue;
	public float incSpeed;
	public float decSpeed;
	
	public bool incValueCoroutineIsRunning;
	public bool decValueCoroutineIsRunning;

	public Coroutine IncValueCorutine;
	public Coroutine DecValueCorutine;

	private Coroutine incValueCoroutine;

	public IEnumerator IncValue()
	{
		incValueCoroutineIsRunning = true;
		// The loop counts incValue down, so a restart goes on with what is still pending; once value
		// reaches 100 the remaining iterations finish at once without waiting.
		while(incValue > 0)
		{
			incValue -= 1;
			if(value < 100)
			{
				value += 1;
				// Each point of hunger gained gives 1 XP.
				Managers.Level.addXp(1);

				yield return new WaitForSeconds(incSpeed);
			}
		}
		incValue = 0;
		incValueCoroutineIsRunning = false;
	}

	public IEnumerator DecValue()
	{
		decValueCoroutineIsRunning = true;
		while(value > 0)
		{
			value -= 1;
			yield return new WaitForSeconds(decSpeed);
		}
		decValueCoroutineIsRunning = false;
	}
	
	
	public void IncEatValue(int incVal)
	{
		if(incValueCoroutine == null)
		{
			incValue = incVal;
			incValueCoroutine = StartCoroutine(IncValue());
		}
		else
		{
			// Adding restarts the loop for what is still pending plus the new food; above 100
			// pending, further food is ignored.
			if(incValue <= 100)
			{
				incValue += incVal ;
				StopCoroutine(incValueCoroutine);
				incValueCoroutine = null;
				incValueCoroutine = StartCoroutine(IncValue());
			}

		}
		// Ensures the decay coroutine is running after feeding.
		if(!decValueCoroutineIsRunning)
		{
			DecEatValue();
		}
	}

	public void DecEatValue()
	{
		if(!decValueCoroutineIsRunning)
		{
			StartCoroutine(DecValue()); 
		}
	}
}
