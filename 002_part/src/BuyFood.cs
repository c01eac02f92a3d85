using UnityEngine;

/// <summary>
/// On each store shelf slot; FoodShelfManager sets the food it sells.
/// </summary>
public class BuyFood : MonoBehaviour
{
	public Food food;

	/// <summary>
	/// Buys the food into the fridge when the slot is shown and the player has the coins and the
	/// level, as ArrangementManager.BuyItem checks them; otherwise nothing changes.
	/// </summary>
	void OnMouseDown()
	{
		if (food != null && GetComponent<MeshRenderer>().enabled && food.Price <= Managers.Coin.value && Managers.Level.level >= food.LevelUnlock)
		{
			Managers.Coin.RemoveCoins(food.Price);
			// The inventory keys on the food's texture name, which is its ID.
			Managers.Inventory.AddItem(food.ID);
			Managers.Inventory.Save();
		}
	}
}
