/*
 * RequireComponent keeps all ten managers on this GameObject. Awake sets portrait orientation and
 * caches each manager in a static property so other code can reach it through Managers. It then
 * lists the managers in start order and launches a coroutine. The coroutine calls Startup on each
 * manager in that order and waits, a frame at a time, until every one reports Started. A manager
 * that reads another in its Startup needs that one earlier in the list, as LevelManager does with
 * Database.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(LevelManager))]
[RequireComponent(typeof(PrefsManager))]
[RequireComponent(typeof(DatabaseManager))]
[RequireComponent(typeof(CoinManager))]
[RequireComponent(typeof(RoomManager))]
[RequireComponent(typeof(ArrangementManager))]
[RequireComponent(typeof(InventoryManager))]
[RequireComponent(typeof(FoodShelfManager))]
[RequireComponent(typeof(PlayerManager))]
[RequireComponent(typeof(NotificationManager))]

public class Managers : MonoBehaviour
{
	/// <summary>
	/// List order is the order in which Startup is called.
	/// </summary>
	private List<IGameManager> _startSequence;

	public static DatabaseManager Database { get; private set; }
	public static CoinManager Coin { get; private set; }
	public static LevelManager Level { get; private set; }
	public static PrefsManager Prefs { get; private set; }
	public static RoomManager Room { get; private set; }
	public static ArrangementManager Arrangement { get; private set; }
	public static InventoryManager Inventory { get; private set; }
	public static FoodShelfManager FoodShelf { get; private set; }
	public static PlayerManager Player { get; private set; }
	public static NotificationManager Notification { get; private set; }
	
	//if there are additional managers I add them here

	void Awake()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		
		Database = GetComponent<DatabaseManager>();
		Coin = GetComponent<CoinManager>();
		Level = GetComponent<LevelManager>();
		Prefs = GetComponent<PrefsManager>();
		Room = GetComponent<RoomManager>();
		Arrangement = GetComponent<ArrangementManager>();
		Inventory = GetComponent<InventoryManager>();
		FoodShelf = GetComponent<FoodShelfManager>();
		Player = GetComponent<PlayerManager>();
		Notification = GetComponent<NotificationManager>();
		
		_startSequence = new List<IGameManager>();
		_startSequence.Add(Prefs);
		_startSequence.Add(Database);
		_startSequence.Add(Coin);
		_startSequence.Add(Level);
		_startSequence.Add(Room);
		_startSequence.Add(Arrangement);
		_startSequence.Add(Inventory);
		_startSequence.Add(FoodShelf);
		_startSequence.Add(Player);
		_startSequence.Add(Notification);
		
		StartCoroutine(StartupManagers());
	}
	
	private IEnumerator StartupManagers()
	{
		// These calls run synchronously inside Awake, because a coroutine runs until its first
		// yield.
		foreach(IGameManager manager in _startSequence)
		{
			manager.Startup();
		}
		
		yield return null;
		
		int numModules = _startSequence.Count;
		int numReady = 0;
		
		// Example: if all ten report Started, the first pass counts 10, yields one frame and the
		// loop ends. A pass that counts no more managers than the previous one repeats in the same
		// frame.
		while(numReady < numModules)
		{
			int lastReady = numReady;
			numReady = 0;
			
			foreach(IGameManager manager in _startSequence)
			{
				if( manager.status == ManagerStatus.Started)
				{
					numReady++;
				}
			}
			if( numReady > lastReady )
			{
				yield return null;
			}
		}
	}
}
