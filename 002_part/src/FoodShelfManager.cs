/*
 * Stocks three shelves of renderer slots with the foods of one food type at a time. AddFood gets
 * that type's list from the database manager, loads each food's texture from Resources, and gives
 * each slot's BuyFood its own Food copy, placing foods in order on the shelf named by Food.Shelf.
 * It then hides unused slots, moves a lone item to the middle slot and writes shelf labels. The
 * per-shelf counters are only ever incremented inside AddFood, so Startup, NextShelf and
 * PreviousShelf reset them before each call. Type index 6 switches to a separate layout with other
 * potion positions and another background.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FoodShelfManager : MonoBehaviour, IGameManager
{
	public ManagerStatus status { get; private set; }

	/// <summary>
	/// Each entry is both a database food-type key and a folder name under Resources/Textures/food.
	/// </summary>
	public string[] foodTypes;
	/// <summary>
	/// Indexed by food position, and used only for foods beyond the total slot count.
	/// </summary>
	public GameObject[] foodContainers;
	public GameObject[] foodShelf1;
	public GameObject[] foodShelf2;
	public GameObject[] foodShelf3;
	public TextMesh shelf1Price;
	public TextMesh shelf2Price;
	public TextMesh shelf3Price;
	public TextMesh shelf1Restors;
	public TextMesh shelf2Restors;
	public TextMesh shelf3Restors;
	public TextMesh FoodTypeDisplay;
	public GameObject foodPrefab;
	/// <summary>
	/// Filled by other code and emptied by DestroyFoodFromCart.
	/// </summary>
	public List<GameObject> foodInCart;

	List<Food> _food;

	int _foodTypeIndex;
	/// <summary>
	/// Total slots on all three shelves, computed in Startup before the first AddFood.
	/// </summary>
	int _shelfSpacesCnt;
	/// <summary>
	/// Next free slot index on each shelf while AddFood runs.
	/// </summary>
	int _shelf1Cnt;
	int _shelf2Cnt;
	int _shelf3Cnt;
	/// <summary>
	/// Price and restore value of the last food placed on each shelf. A shelf that gets no food
	/// keeps the values from an earlier call.
	/// </summary>
	int _shelf1Price;
	int _shelf2Price;
	int _shelf3Price;
	int _shelf1Restors;
	int _shelf2Restors;
	int _shelf3Restors;

	public GameObject Background;
	public GameObject EnergyPotion;
	public GameObject MaxPotion;
	public GameObject SleepPotion;
	public GameObject HungryPotion;
	public GameObject ShelfPrice1;
	public GameObject ShelfPrice2;
	public GameObject ShelfPrice3;
	public GameObject ShelfRestor1;
	public GameObject ShelfRestor2;
	public GameObject ShelfRestor3;

	public AudioSource _Global;
	public AudioClip Click; 

	public void Startup() {
		ShelfPrice1.SetActive (true);
		ShelfPrice2.SetActive (true);
		ShelfPrice3.SetActive (true);
		ShelfRestor1.SetActive (true);
		ShelfRestor2.SetActive (true);
		ShelfRestor3.SetActive (true);
		EnergyPotion.transform.position = new Vector3 (-9.6f, 3.95f, -6.72f);
		MaxPotion.transform.position = new Vector3(-9.6f, 3.2f, -6.72f);
		SleepPotion.transform.position = new Vector3 (-9.6f, 3.57f, -6.72f);
		HungryPotion.transform.position = new Vector3(-9.31f, 3.2f, -6.72f);
		Material mat1 = (Material)Resources.Load("BackStandard", typeof(Material));
		Background.GetComponent<Renderer> ().material = mat1;
		_foodTypeIndex = 0;

		// Must be set before AddFood(0), which compares food positions against it.
		_shelfSpacesCnt = foodShelf1.Length + foodShelf2.Length + foodShelf3.Length;
		_shelf1Cnt = 0;
		_shelf2Cnt = 0;
		_shelf3Cnt = 0;
		AddFood (0);

		status = ManagerStatus.Started;
	}

	public void AddFood(int foodTypeIndex) {

		// Builds the display title. For example, "fast-food" becomes "Fast Food" and "fruits"
		// becomes "Fruits". Only the first two hyphen parts are used, and each must be non-empty
		// because Substring(0, 1) needs a character.
		string title = foodTypes[foodTypeIndex];

		if(title.ToLower().IndexOf('-') != -1)
		{
			string[] splitedTitle = title.Split('-');
			title = splitedTitle[0].Substring(0, 1).ToUpper() + splitedTitle[0].Substring(1) + " " +
				splitedTitle[1].Substring(0, 1).ToUpper() + splitedTitle[1].Substring(1);

			FoodTypeDisplay.text = title;
		}
		else
			FoodTypeDisplay.text = title.Substring(0, 1).ToUpper() + title.Substring(1);

		// This is the database's shared list, read but not modified here.
		_food = Managers.Database.GetFoodList(foodTypes[foodTypeIndex]);

		for (int i = 0; i < _food.Count; i++) {

			// Example: with 9 slots and 10 foods, food 9 is not placed; foodContainers[9] is
			// hidden and a message is printed.
			if (i >= _shelfSpacesCnt) {
				foodContainers [i].SetActive (false);
				print ("!!! THERE IS MORE FOOD THEN CAN FIT ON SHELFS !!!");
				print ("_food.Count: " + _food.Count);
			}
			else {
				// Slots on the chosen shelf fill left to right through its counter. Each shelf
				// array must have at least as many slots as foods assigned to it.
				switch (_food [i].Shelf) {

				case 1:
					foodShelf1 [_shelf1Cnt].GetComponent<Renderer> ().material.mainTexture = Resources.Load ("Textures/food/" + foodTypes [foodTypeIndex] + "/" + _food [i].ID, typeof(Texture)) as Texture;
					foodShelf1 [_shelf1Cnt].GetComponent<MeshRenderer> ().enabled = true;
					// The slot gets its own Food object with the same values, so BuyFood does not
					// hold the database list's instance.
					foodShelf1 [_shelf1Cnt].GetComponent<BuyFood> ().food = new Food (
						_food [i].ID,
						_food [i].Title,
						_food [i].LevelUnlock,
						_food [i].Price,
						_food [i].Restors,
						_food [i].Shelf);
					_shelf1Price = _food [i].Price;
					_shelf1Restors = _food [i].Restors;
					_shelf1Cnt++;

					break;

				case 2:
					foodShelf2 [_shelf2Cnt].GetComponent<Renderer> ().material.mainTexture = Resources.Load ("Textures/food/" + foodTypes [foodTypeIndex] + "/" + _food [i].ID, typeof(Texture)) as Texture;
					foodShelf2 [_shelf2Cnt].GetComponent<MeshRenderer> ().enabled = true;
					foodShelf2 [_shelf2Cnt].GetComponent<BuyFood> ().food = new Food (
						_food [i].ID,
						_food [i].Title,
						_food [i].LevelUnlock,
						_food [i].Price,
						_food [i].Restors,
						_food [i].Shelf);
					_shelf2Price = _food [i].Price;
					_shelf2Restors = _food [i].Restors;
					_shelf2Cnt++;

					break;

				case 3:
					foodShelf3 [_shelf3Cnt].GetComponent<Renderer> ().material.mainTexture = Resources.Load ("Textures/food/" + foodTypes [foodTypeIndex] + "/" + _food [i].ID, typeof(Texture)) as Texture;
					foodShelf3 [_shelf3Cnt].GetComponent<MeshRenderer> ().enabled = true;
					foodShelf3 [_shelf3Cnt].GetComponent<BuyFood> ().food = new Food (
						_food [i].ID,
						_food [i].Title,
						_food [i].LevelUnlock,
						_food [i].Price,
						_food [i].Restors,
						_food [i].Shelf);
					_shelf3Price = _food [i].Price;
					_shelf3Restors = _food [i].Restors;
					_shelf3Cnt++;

					break;
				default:
					print ("shelf error");
					break;
				}
			}
		}

		// Both branches add one to the shelf 2 counter after placement. This makes the hiding loop
		// below start one slot later on that shelf.
		if (foodTypeIndex == 6) {
			ShelfPrice1.SetActive (false);
			ShelfPrice2.SetActive (false);
			ShelfPrice3.SetActive (false);
			ShelfRestor1.SetActive (false);
			ShelfRestor2.SetActive (false);
			ShelfRestor3.SetActive (false);

			_shelf2Cnt++;

			EnergyPotion.transform.position = new Vector3 (-10.01f, 3.97f, -6.72f);
			SleepPotion.transform.position = new Vector3 (-10.03f, 3.72f, -6.78f);
			HungryPotion.transform.position = new Vector3(-10.03f, 3.48f, -6.78f);
			MaxPotion.transform.position = new Vector3 (-10.03f, 3.25f, -6.78f);

			// This layout hides these three slots, and the other branch shows them again. Shelves
			// 2 and 3 therefore need at least three slots each.
			foodShelf2 [1].GetComponent<MeshRenderer> ().enabled = false;
			foodShelf2 [2].GetComponent<MeshRenderer> ().enabled = false;
			foodShelf3 [2].GetComponent<MeshRenderer> ().enabled = false;

			Material mat = (Material)Resources.Load("Potions", typeof(Material));
			Background.GetComponent<Renderer> ().material = mat;

		}
		else {

			ShelfPrice1.SetActive (true);
			ShelfPrice2.SetActive (true);
			ShelfPrice3.SetActive (true);
			ShelfRestor1.SetActive (true);
			ShelfRestor2.SetActive (true);
			ShelfRestor3.SetActive (true);
			EnergyPotion.transform.position = new Vector3 (-9.6f, 3.98f, -6.72f);
			MaxPotion.transform.position = new Vector3(-9.6f, 3.2f, -6.72f);
			SleepPotion.transform.position = new Vector3 (-9.6f, 3.57f, -6.72f);
			HungryPotion.transform.position = new Vector3(-9.31f, 3.2f, -6.72f);

			_shelf2Cnt++;
			foodShelf2 [1].GetComponent<MeshRenderer> ().enabled = true;
			foodShelf2 [2].GetComponent<MeshRenderer> ().enabled = true;
			foodShelf3 [2].GetComponent<MeshRenderer> ().enabled = true;

			Material mat1 = (Material)Resources.Load("BackStandard", typeof(Material));
			Background.GetComponent<Renderer> ().material = mat1;

		}

		// Hides every unfilled slot on shelf 1. For example, 3 slots and 1 food hide slots 1 and
		// 2.
		while (_shelf1Cnt < foodShelf1.Length) {
			_shelf1Cnt++;
			foodShelf1 [_shelf1Cnt-1].GetComponent<MeshRenderer> ().enabled = false;
		}

		// Shelves 2 and 3 stop at Length-1, so their last slot is not hidden here. For example,
		// shelf 2 with 3 slots and a counter of 2 after the increment hides nothing.
		while (_shelf2Cnt < foodShelf2.Length-1) {
			_shelf2Cnt++;
			foodShelf2 [_shelf2Cnt-1].GetComponent<MeshRenderer> ().enabled = false;
		}

		while (_shelf3Cnt < foodShelf3.Length-1) {
			_shelf3Cnt++;
			foodShelf3 [_shelf3Cnt-1].GetComponent<MeshRenderer> ().enabled = false;
		}

		// Shelf1
		int cnt = 0;

		// Counts hidden slots. When exactly two are hidden, slot 0's texture and food are copied
		// into slot 1, which is then shown while slot 0 is hidden. On a three-slot shelf this puts
		// a single item in the middle.
		for (int i = 0; i < foodShelf1.Length; i++) {
			if (!foodShelf1 [i].GetComponent<MeshRenderer> ().enabled) {
				cnt++;
			}
		}

		if (cnt == 2) {
			foodShelf1 [1].GetComponent<Renderer> ().material.mainTexture = foodShelf1 [0].GetComponent<Renderer> ().material.mainTexture;
			// After this, slots 0 and 1 share the same Food reference. Slot 0 is only hidden.
			foodShelf1 [1].GetComponent<BuyFood> ().food = foodShelf1 [0].GetComponent<BuyFood> ().food;
			foodShelf1 [0].GetComponent<MeshRenderer> ().enabled = false;
			foodShelf1 [1].GetComponent<MeshRenderer> ().enabled = true;
		}

		// Shelf2
		cnt = 0;

		for (int i = 0; i < foodShelf2.Length; i++) {
			if (!foodShelf2 [i].GetComponent<MeshRenderer> ().enabled) {
				cnt++;
			}
		}

		if (cnt == 2) {
			foodShelf2 [1].GetComponent<Renderer> ().material.mainTexture = foodShelf2 [0].GetComponent<Renderer> ().material.mainTexture;
			foodShelf2 [1].GetComponent<BuyFood> ().food = foodShelf2 [0].GetComponent<BuyFood> ().food;
			foodShelf2 [0].GetComponent<MeshRenderer> ().enabled = false;
			foodShelf2 [1].GetComponent<MeshRenderer> ().enabled = true;
		}



		// Shelf3
		cnt = 0;

		for (int i = 0; i < foodShelf3.Length; i++) {
			if (!foodShelf3 [i].GetComponent<MeshRenderer> ().enabled) {
				cnt++;
			}
		}

		if (cnt == 2) {
			foodShelf3 [1].GetComponent<Renderer> ().material.mainTexture = foodShelf3 [0].GetComponent<Renderer> ().material.mainTexture;
			foodShelf3 [1].GetComponent<BuyFood> ().food = foodShelf3 [0].GetComponent<BuyFood> ().food;
			foodShelf3 [0].GetComponent<MeshRenderer> ().enabled = false;
			foodShelf3 [1].GetComponent<MeshRenderer> ().enabled = true;
		}

		// Set Shelf Price
		shelf1Price.text = _shelf1Price.ToString ();
		shelf2Price.text = _shelf2Price.ToString ();
		shelf3Price.text = _shelf3Price.ToString ();

		shelf1Restors.text = "+" + _shelf1Restors + "%";
		shelf2Restors.text = "+" + _shelf2Restors + "%";
		shelf3Restors.text = "+" + _shelf3Restors + "%";

	}

	public void NextShelf() {
		_Global.clip = Click;
		_Global.Play ();
		_shelf1Cnt = 0;
		_shelf2Cnt = 0;
		_shelf3Cnt = 0;

		// Wraps around: from the last type it returns to index 0.
		if (_foodTypeIndex < foodTypes.Length - 1) {
			_foodTypeIndex++;
		} else {
			_foodTypeIndex = 0;
		}

		AddFood (_foodTypeIndex);
	}

	public void PreviousShelf() {
		_Global.clip = Click;
		_Global.Play ();
		_shelf1Cnt = 0;
		_shelf2Cnt = 0;
		_shelf3Cnt = 0;

		if (_foodTypeIndex > 0) {
			_foodTypeIndex--;
		} else {
			// Wraps around: from index 0 it goes to the last type.
			_foodTypeIndex = foodTypes.Length - 1;
		}
		AddFood (_foodTypeIndex);
	}

	public void DestroyFoodFromCart() {
		// Destroy takes effect at the end of the frame. Clearing the list afterwards keeps it from
		// holding destroyed objects.
		for (int i = 0; i < foodInCart.Count; i++) {
			Destroy(foodInCart[i]);
		}

		foodInCart.Clear();
	}
}
