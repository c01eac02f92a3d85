/*
 * Plain data for a shop item: id, title, price, unlock level and bought/selected flags. The
 * shorter constructors leave the other fields at zero, false or null.
 */
using UnityEngine;

public class Item
{
	public Item (string id ,string title,int levelUnlock, int price, bool bought, bool selected)
	{
		ID = id;
		Title = title;
		LevelUnlock = levelUnlock;
		Price = price;
		Bought = bought;
		Selected = selected;
	}
	
	public Item (string id, string title)
	{
		ID = id;
		Title = title;
	}
	
	public Item()
	{
	}
	
	public string ID { get; set; }
	public string Title { get; set; }
	public int Price { get; set; }
	public int LevelUnlock { get; set; }
	public bool Bought { get; set; }
	public bool Selected { get; set; }
}
