/*
 * Shows one item at a time from a database list and remembers which one the player selected. The
 * selected index is kept in PlayerPrefs under a key built from JSONLevel0, JSONLevel1 and
 * uniqueID. CicleItems, NextItem and PreviousItem move _currentItem around the list with
 * wrap-around and then call InstantiateItem. InstantiateItem either swaps textures on the
 * materials or replaces this object's children with a prefab, then updates the shared arrangement
 * panel's text and buy/select buttons. SelectItem changes only the in-memory choice; SaveItemsUsed
 * writes it to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstantiateItems : MonoBehaviour
{
	public string JSONLevel0;
	public string JSONLevel1;
	public int uniqueID = 0;
	public int defaultItem = 0;

	[HideInInspector]
	public int _currentItem;
	[HideInInspector]
	public int _selectedItem;

	public List<Item> _items;
	public bool _setMaterialOnly;
	public bool _twoMaterials;
	public bool NoviWC;
	public Material _material;
	public Material _material2;

	private ArrangementManager _arrangementManager;
	private GameObject _item;
	private GameObject _houseArrangementPanel;
	
	private string _currentItemPrefs;
	private string _selectedItemPrefs;

	public void Awake ()
	{
		// Example: JSONLevel0 "kitchen", JSONLevel1 "table" and uniqueID 2 give the key
		// "kitchen.table.2._selectedItem".
		_selectedItemPrefs = JSONLevel0+"."+JSONLevel1+"."+uniqueID+"._selectedItem";

		// GetInt returns 0 when the key is missing, so the first item counts as selected.
		_selectedItem = PlayerPrefs.GetInt(_selectedItemPrefs);
		_currentItem = _selectedItem;
		_arrangementManager = Managers.Arrangement;
		_houseArrangementPanel = _arrangementManager.arrangementPanel;
		_houseArrangementPanel.SetActive(false);
		_items = Managers.Database.GetItemList(JSONLevel0,JSONLevel1);
		// Without the firstLaunch key the index is written back and nothing is spawned; otherwise
		// the saved item is shown.
		if(!PlayerPrefs.HasKey("firstLaunch"))
			SaveItemsUsed();
		
		else
			InstantiateSelectedItem();
	}

	public void CicleItems()
	{
		Debug.Log("CicleItem");
		
		// With 4 items, index 3 wraps to 0.
		if(_currentItem >= _items.Count-1)
			_currentItem = 0;
		else
			_currentItem+=1;

		InstantiateItem(_currentItem);
		_houseArrangementPanel.SetActive(true);
		// Records this instance as the arrangement manager's last used item source.
		_arrangementManager._lastInstanciateItemsUsed = this;
	}

	public void NextItem()
	{
		if(_currentItem >= _items.Count-1)
			_currentItem = 0;
		else
			_currentItem+=1;
		
		InstantiateItem(_currentItem);
	}

	public void PreviousItem()
	{
		// Index 0 wraps to the last index.
		if(_currentItem <= 0)
			_currentItem = _items.Count-1;
		else
			_currentItem-=1;
		
		InstantiateItem(_currentItem);
	}

	public Item getCurrentItem()
	{
		return _items[_currentItem];
	}

	public void isItemBought (bool _bought)
	{
		_items[_currentItem].Bought = _bought;
	}

	public void InstantiateItem(int itemFromJSON)
	{
		// With a single material, the texture path is Textures/<JSONLevel0>/<JSONLevel1>/<ID>.
		// With two materials, the wardrobe folder supplies ".../1" for _material2 and ".../2" for
		// _material.
		if(_setMaterialOnly && !_twoMaterials)
		{
			_material.mainTexture = Resources.Load("Textures/"+JSONLevel0+"/"+JSONLevel1+"/"+_items[itemFromJSON].ID,typeof(Texture)) as Texture;
		}
		else if(_setMaterialOnly && _twoMaterials)
		{
			_material2.mainTexture = Resources.Load("Textures/wardrobe/"+JSONLevel1+"/"+_items[itemFromJSON].ID+"/1",typeof(Texture)) as Texture;
			_material.mainTexture = Resources.Load("Textures/wardrobe/"+JSONLevel1+"/"+_items[itemFromJSON].ID+"/2",typeof(Texture)) as Texture;
		}
		else if(NoviWC)
		{
			// Destroy is deferred until the end of the frame, so the old children still exist
			// while the new instance is added.
			foreach(Transform child in this.transform)
			{
				Destroy(child.gameObject);
			}
			_item = Instantiate(Resources.Load("NoviWc/"+JSONLevel0+"/"+JSONLevel1+"/"+_items[itemFromJSON].ID)) as GameObject;
			// Passing false keeps the prefab's local position, rotation and scale relative to this
			// object.
			_item.transform.SetParent(this.gameObject.transform,false);
		}
		else
		{
			foreach(Transform child in this.transform)
			{
				Destroy(child.gameObject);
			}
			_item = Instantiate(Resources.Load("Prefabs/"+JSONLevel0+"/"+JSONLevel1+"/"+_items[itemFromJSON].ID)) as GameObject;
			_item.transform.SetParent(this.gameObject.transform,false);
		}
		
		_arrangementManager.SetDisplayText(_items[itemFromJSON].Title,_items[itemFromJSON].Price,_items[itemFromJSON].LevelUnlock);

		// Bought items show only the select button; unbought items show the buy button and the
		// unlock level.
		if(_items[itemFromJSON].Bought == true)
		{
			_arrangementManager.buyButton.SetActive(false);
			_arrangementManager.levelUnlockDisplay.SetActive(false);
			_arrangementManager.selectButton.SetActive(true);
		}
		else
		{
			_arrangementManager.buyButton.SetActive(true);
			_arrangementManager.levelUnlockDisplay.SetActive(true);
			_arrangementManager.selectButton.SetActive(false);
		}
	}

	public void InstantiateSelectedItem()
	{
		InstantiateItem(_selectedItem);
	}

	public void InstantiateDefaultItem()
	{
		// Nothing happens unless defaultItem is 1, and then index 0 is shown and selected.
		if(defaultItem == 1)
		{
			InstantiateItem(defaultItem-1);
			_selectedItem = defaultItem-1;
		}
	}

	public void SelectItem()
	{
		// This is not persisted until SaveItemsUsed runs.
		_selectedItem = _currentItem;
		_items[_currentItem].Selected = true;
	}

	//save selected item
	public void SaveItemsUsed()
	{
		PlayerPrefs.SetInt(_selectedItemPrefs,_selectedItem);
		
		PlayerPrefs.Save();
	}
}
