/*
 * Holds a level's id, XP requirement, coin reward and the items it unlocks. AddItem appends an
 * item with only its id and title set.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level
{
	public Level(int id, int xp, int coins)
	{
		Id = id;
		Xp = xp;
		Coins = coins;
		Items = new List<Item>();
	}
	
	public int Id { get; set; }
	public int Xp { get; set; }
	public int Coins { get; set; }
	public List<Item> Items { get; set; }

	public void AddItem(string id, string title)
	{
		Items.Add(new Item(id, title));
	}
}
