using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A fridge slot: the object that shows the food and the text that shows its count.
/// </summary>
[System.Serializable]
public class FoodContainer
{
	public GameObject container;
	public Text count;
}
