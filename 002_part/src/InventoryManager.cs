/*
 * Counts food items by name in a dictionary and stores them in PlayerPrefs as "name*count*" pairs.
 * A window of foodContainers shows the entries starting at _moveIndex. HideFoodContainers puts
 * each visible container's item back into the counts. InstantiateItem fills hidden containers and
 * takes one unit off each shown entry. MoveFoodLeft and MoveFoodRight shift the window, and
 * Startup has to run first because it creates the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class InventoryManager :MonoBehaviour, IGameManager
{
	public List<FoodContainer> foodContainers;
	public AudioSource _Global;
	public AudioClip Click;

	private GameObject _food;
	private int _moveIndex = 0;
	private Dictionary<string,int> _items;
	private bool _doInstantiate = false;
	public GameObject PrvaSlika;
	public GameObject DrugaSlika;
	public GameObject TrecaSlika;
	
	public Text PrviText;
	public Text DrugiText;
	public Text TreciText;
	public ManagerStatus status {get; private set;}

	public void Startup()
	{
		_items = new Dictionary<string,int>();
		_moveIndex = 0;
		Load();
		
		status = ManagerStatus.Started;
	}
	
	
	/// <summary>
	/// A new name starts with a count of 1.
	/// </summary>
	public void AddItem(string name)
	{
		if(_items.ContainsKey(name))
		{
			_items[name] += 1;
		}
		else
		{
			_items[name] = 1;
		}
		
	}
	
	/// <summary>
	/// Each frame, any of the three pictures whose renderer is off gets its label set to "0".
	/// </summary>
	void Update()
	{
		if(PrvaSlika.GetComponent<MeshRenderer>().enabled == false )
		{
		
			PrviText.text = "0";
		}
		if(DrugaSlika.GetComponent<MeshRenderer>().enabled == false)
		{
	
			DrugiText.text = "0";
		}   
		if(TrecaSlika.GetComponent<MeshRenderer>().enabled == false)
		{
	
			TreciText.text = "0";
		}
	}

	/// <summary>
	/// The count stops at 0 and the entry stays until DeleteItems removes it; false is returned
	/// only for an unknown name.
	/// </summary>
	public bool RemoveItem(string name)
	{
		if(_items.ContainsKey(name))
		{
			_items[name] -= 1;
			if(_items[name] < 0)
			{
				_items[name] = 0;
			}
		}
		else
		{
			return false;
		}
		return true;
	}

	public void DeleteItems()
	{
		// Iterating a copy of the keys lets entries be removed inside the loop.
		List<string> items = new List<string> (_items.Keys);
		for(int i = 0; i < items.Count; i++)
		{
			if(_items[items[i]] == 0 && _items.ContainsKey(items[i]))
			{
				_items.Remove(items[i]);
			}
		}
	}

	public void HideFoodContainers()
	{
		for(int i = 0; i < foodContainers.Count; i++)
		{
			if(foodContainers[i].container.gameObject.GetComponent<MeshRenderer>().enabled == true)
			{
				// The texture's name serves as the item key, so the unit shown in this container
				// goes back to its count.
				AddItem(foodContainers[i].container.gameObject.GetComponent<Renderer>().material.mainTexture.name);
				foodContainers[i].container.gameObject.GetComponent<MeshRenderer>().enabled = false;
			}
		}
	}
	
	public List<string> GetItemList()
	{	
		List<string> items = new List<string> (_items.Keys);
		return items;
	}
	
	public int GetItemCount(string name)
	{
		if(_items.ContainsKey(name))
		{
			return _items[name];
		}
		return 0;
	}
	
	public void InstantiateItem()
	{
		List<string> items = new List<string> (_items.Keys);
		
		// Container j shows key j+_moveIndex, and filling stops at the last key or the last
		// container.
		for(int j = 0; j + _moveIndex < items.Count && j < foodContainers.Count; j++)
		{
			if(_items.ContainsKey(items[j+_moveIndex]))
			{
				if(foodContainers[j].container.gameObject.GetComponent<MeshRenderer>().enabled == false)
				{			
						// Keys must contain a digit. Example: "x-apple-3" matches "3", splits to
						// "x-apple-", trims to "x-apple" and keeps the text after the first '-',
						// giving the folder "apple".
						char itemTitleNumber = Regex.Match(items[j+_moveIndex],@"\d+").Value.ToCharArray()[0];
						string itemTitle = items[j+_moveIndex].Split(itemTitleNumber)[0].TrimEnd('-');
						itemTitle = itemTitle.Substring(itemTitle.IndexOf('-')+1);
						foodContainers[j].container.GetComponent<Renderer>().material.mainTexture = Resources.Load("Textures/food/"+itemTitle+"/"+items[j+_moveIndex],typeof(Texture)) as Texture;
						// A container becomes visible only when the count is above 0; its label
						// then shows the count before one unit is removed.
						if(_items[items[j+_moveIndex]] > 0)
						{
							foodContainers[j].container.GetComponent<MeshRenderer>().enabled = true;
							foodContainers[j].count.text = "0";
						}
						foodContainers[j].count.text = _items[items[j+_moveIndex]].ToString();
						
						RemoveItem(items[j+_moveIndex]);
						
				}
			}
		}
		
		Save();
	}
	

	
	public void MoveFoodLeft()
	{
		_Global.clip = Click;
		_Global.Play();
		HideFoodContainers();
		DeleteItems();
		
		// With fewer than 3 entries the window stays put. With 5 entries and 3 containers, left
		// from 0 wraps to 2.
		if (_items.Count >= 3)
		{
			if (_moveIndex <= 0)
			{
				_moveIndex = _items.Count - foodContainers.Count;
			}
			else
			{
				_moveIndex--;
			}
		}

		InstantiateItem();
	}
	
	public void MoveFoodRight()
	{
		_Global.clip = Click;
		_Global.Play();
		HideFoodContainers();
		
		// No DeleteItems call here, so entries at zero still count. Right from 2 (5 entries, 3
		// containers) wraps to 0.
		if (_items.Count >= 3)
		{
			if (_moveIndex >= _items.Count - foodContainers.Count)
			{
				_moveIndex = 0;
			}
			else
			{
				print("radiNesto");
				_moveIndex++;
			}
		}
		
		InstantiateItem();
	}
	
	public void FillEmptySlots()
	{
		for(int i = 0; i < foodContainers.Count; i++)
		{
			// The full hide, delete and fill cycle runs once for every hidden container.
			if(foodContainers[i].container.GetComponent<MeshRenderer>().enabled == false)
			{
				HideFoodContainers();
				DeleteItems();
				InstantiateItem();
			}
		}
	}
	
	public void Save()
	{
		string saveString = string.Empty;
		
		foreach(KeyValuePair<string,int> item in _items)
		{
			// {a:2, b:0} becomes "a*2*b*0*". The trailing '*' leaves an empty last element, which
			// is why Load stops at Length-1.
			saveString += item.Key + "*" + item.Value + "*";
		}
		
		PlayerPrefs.SetString("_items",saveString);
		PlayerPrefs.Save();
	}
	
	public void Load()
	{
		string loadString = PlayerPrefs.GetString("_items",string.Empty);
		if(loadString != string.Empty)
		{
			_items = new Dictionary<string,int>();
			
			string[] loadSplit = loadString.Split('*');
			
			for(int i = 0; i < loadSplit.Length-1; i += 2 )
			{
				// A saved count of zero loads as 1.
				if(int.Parse(loadSplit[i+1]) == 0 )
				{
					_items.Add(loadSplit[i],int.Parse(loadSplit[i+1])+1);
				}
				else
				{
					_items.Add(loadSplit[i],int.Parse(loadSplit[i+1]));
				}
			}
		}
	}
}
