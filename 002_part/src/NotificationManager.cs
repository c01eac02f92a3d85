/*
 * Queues notification keys by delay and sends one to the Android activity. SendQueuedNotification
 * picks the smallest delay above timeThreshold, draws a random message from the database strings
 * for that key, sends it and clears the queue. In the editor nothing is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class NotificationManager : MonoBehaviour, IGameManager 
{
	public ManagerStatus status { get; private set; }

	private Dictionary<long, string> _notifications;

	[SerializeField]
	private long timeThreshold = 15;

	public void Startup()
	{
		_notifications = new Dictionary<long, string>();
		
		status = ManagerStatus.Started;
	}
	
	public void QueueNotification(long delay, string message)
	{
		// A second entry with the same delay is ignored, so the first message stays.
		if(!_notifications.ContainsKey(delay))
		{
			_notifications.Add(delay, message);
		}
	}

	public void SendQueuedNotification()
	{
		List<long> delays = _notifications.Keys.ToList();
		delays.Sort();

		foreach(long oneKey in delays)
		{
			// Example: delays 10, 30 and 60 with threshold 15 send 30 and drop the rest. If no
			// delay is above the threshold, nothing is sent and the queue is kept.
			if(oneKey > timeThreshold)
			{
				List<string> messages = Managers.Database.GetStringValue("notification",_notifications[oneKey]);
				// The integer Range excludes its upper bound, so any index of the list can be
				// chosen.
				string message = messages[UnityEngine.Random.Range(0, messages.Count)]; 
				SandNotification(oneKey, message);
				
				_notifications.Clear();
				return;
			}
		}
	}
	
	public void SandNotification(long delay, string message)
	{
		// Delay 30 with message "hi" gives "30-hi".
		string notificationTimerAndMessage = delay + "-" + message;
		
		if(!Application.isEditor)
		{
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					currentActivity.Call("SandNotification",notificationTimerAndMessage);
				}
			}
		}
	}
}
