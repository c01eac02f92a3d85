/*
 * Reads Items.json from StreamingAssets once in Startup, parses it with LitJson and builds one
 * list per room category of items and one per food type. Every created item or food is also
 * appended to allItemsList or allFoodList. GetItemList and GetFoodList only hand out these
 * prebuilt list instances, so a caller that changes a returned list changes the shared one.
 * GetLevelList and GetStringValue read the parsed JSON on demand, and GetLevelList uses
 * allItemsList, so it gives useful results only after Startup.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.IO;

public class DatabaseManager : MonoBehaviour, IGameManager
{
	/// <summary>
	/// Parsed root of Items.json, filled by LoadJSONData and indexed by every reader below.
	/// </summary>
	private JsonData _data;
	private string _filePath;
	private string _result = string.Empty;

	public ManagerStatus status { get; private set; }

	/// <summary>
	/// Collects every item built by GetItems, in call order. GetLevelList scans it.
	/// </summary>
	public List<Item> allItemsList { get; private set; }
	public List<Item> livingTvList{ get; private set; }
	public List<Item> livingCarpetList { get; private set; }
	public List<Item> livingWallList{ get; private set; }
	public List<Item> livingFloorList{ get; private set; }
	public List<Item> livingPictureList{ get; private set; }
	public List<Item> livingUkrasiList{ get; private set; }

	public List<Item> kitchenFridgeList { get; private set; }
	public List<Item> kitchenTableList { get; private set; }
	public List<Item> kitchenWindowList { get; private set; }
	public List<Item> wcTileList { get; private set; }
	public List<Item> wcToiletList { get; private set; }
	public List<Item> wcCarpetList { get; private set; }
	public List<Item> wcCurtainList { get; private set; }
	public List<Item> wckadaList { get; private set; }

	public List<Item> bedLampList { get; private set; }
	public List<Item> bedClothesList { get; private set; }
	public List<Item> WallPictures { get; private set; }
	public List<Item> Posteljina { get; private set; }

	public List<Food> allFoodList { get; private set; }
	public List<Food> dessertsList { get; private set; }
	public List<Food> drinksList { get; private set; }
	public List<Food> fastFoodList { get; private set; }
	public List<Food> fruitsList { get; private set; }
	public List<Food> mealsList { get; private set; }
	public List<Food> potionsList { get; private set; }
	public List<Food> vegetablesList { get; private set; }

	public List<Item> hatsList { get; private set; }
	public List<Item> glassesList { get; private set; }
	public List<Item> eyesList { get; private set; }
	public List<Item> clothesList { get; private set; }
	public List<Item> furList { get; private set; }
	public List<Item> sminkaList { get; private set; }
	public List<Item> sminka1List { get; private set; }

	public void Startup()
	{
		// Must come first: GetItems and GetFood index _data.
		LoadJSONData ();

		status = ManagerStatus.Started;

		// Both aggregate lists must exist before the GetItems and GetFood calls, because each call
		// appends to them.
		allItemsList = new List<Item> ();
		allFoodList = new List<Food> ();

		livingTvList = GetItems ("living-room", "tv");
		livingCarpetList = GetItems ("living-room", "carpet");
		livingWallList = GetItems ("living-room", "wall");
		livingFloorList = GetItems("living-room", "floor");
		livingPictureList = GetItems("living-room", "picture");
		livingUkrasiList = GetItems ("living-room", "ukrasi");

		// The JSON key here is "fridge1", and GetItemList matches the same string.
		kitchenFridgeList = GetItems ("kitchen", "fridge1");
		kitchenWindowList = GetItems("kitchen", "window");
		kitchenTableList = GetItems ("kitchen", "table");

		wcTileList = GetItems ("wc", "tile");
		wcToiletList = GetItems ("wc", "toilet");
		wcCarpetList = GetItems("wc", "carpet");
		wcCurtainList = GetItems ("wc", "curtain");
		wckadaList = GetItems ("wc", "kada");

		bedLampList = GetItems ("bed-room", "lamp");
		bedClothesList = GetItems ("bed-room", "bedclothes");
		WallPictures = GetItems ("bed-room", "wallpictures");
		Posteljina = GetItems ("bed-room", "posteljina");

		dessertsList = GetFood ("desserts");
		drinksList = GetFood ("drinks");
		fastFoodList = GetFood ("fast-food");
		fruitsList = GetFood ("fruits");
		mealsList = GetFood ("meals");
		potionsList = GetFood ("potions");
		vegetablesList = GetFood ("vegetables");

		hatsList = GetItems ("wardrobe", "hats");
		glassesList = GetItems ("wardrobe", "glasses");
		eyesList = GetItems ("wardrobe", "eyes");
		clothesList = GetItems ("wardrobe", "clothes");
		furList = GetItems ("wardrobe", "fur");
		sminkaList = GetItems ("wardrobe", "sminka");
		sminka1List = GetItems("wardrobe", "sminka1");
	}

	//On Json Data
	private void LoadJSONData()
	{
		_filePath = Application.streamingAssetsPath + "/Items.json";

		// When the streaming assets path is a URL, as on Android where it points inside the
		// package, File cannot read it, so WWW fetches it. The empty loop waits on the main thread
		// until the request finishes.
		if (_filePath.Contains ("://")) {
			WWW www = new WWW (_filePath);
			while (!www.isDone) {
			}
			_result = www.text;
		} else {
			_result = File.ReadAllText (_filePath);
		}

		// The whole file becomes one JsonData tree. All later lookups index into it by key and
		// position.
		_data = JsonMapper.ToObject (_result);
	}

	//Create Items from JSON
	private List<Item> GetItems(string JLevel0, string JLevel1)
	{
		// Expects an array at _data[JLevel0][JLevel1] whose entries carry id, title, and integer
		// levelUnlock and price values.
		JsonData data = _data [JLevel0] [JLevel1];
		List<Item> tempList = new List<Item> ();

		for (int i = 0; i < data.Count; i++) {
			// The bought flag is true when PlayerPrefs has any value under the item's id. BuyItem
			// in ArrangementManager writes that key.
			Item item = new Item (
				                data [i] ["id"].ToString (),
				                data [i] ["title"].ToString (),
				                (int)data [i] ["levelUnlock"],
				                (int)data [i] ["price"],
				                PlayerPrefs.HasKey (data [i] ["id"].ToString ()),
			                    false);
			tempList.Add (item);
			// Every item also goes into allItemsList, so calling GetItems twice for the same path
			// adds duplicates there.
			allItemsList.Add (item);
		}

		return tempList;
	}

	//Get Items from JSON
	public List<Item> GetItemList(string JLevel0, string JLevel1)
	{
		// Returns the list built in Startup, not a copy. An unknown category prints a message and
		// returns a new empty list. An unknown room returns an empty list without printing.
		List<Item> itemList = new List<Item> ();

		//LIVING
		if (JLevel0 == "living-room") {
			switch (JLevel1) {
			case "tv":
				itemList = livingTvList;
				break;
			case "carpet":
				itemList = livingCarpetList;
				break;
			case "wall":
				itemList = livingWallList;
				break;
			case "floor":
				itemList = livingFloorList;
				break;
			case "ukrasi":
				itemList = livingUkrasiList;
				break;
				case "picture":
				itemList = livingPictureList;
				break;
			default:
				print ("Item list does not exist!!!");
				break;
			}
		} 

		//KITCHEN
		else if (JLevel0 == "kitchen") {
			switch (JLevel1) {
			case "fridge1":
				itemList = kitchenFridgeList;
				break;
			case "table":
				itemList = kitchenTableList;
				break;
			case "window":
				Debug.Log ("Window");
				itemList = kitchenWindowList;
				break;
			default:
				print ("Item list does not exist!!!");
				break;
			}
		} 

		//WC
		else if (JLevel0 == "wc") {
			switch (JLevel1) {
			case "tile":
				itemList = wcTileList;
				break;
			case "toilet":
				itemList = wcToiletList;
				break;
			case "carpet":
				itemList = wcCarpetList;
				break;
			case "curtain":
				itemList = wcCurtainList;
				break;
			case "kada":
				itemList = wckadaList;
				break;
			default:
				print ("Item list does not exist!!!");
				break;
			}
		} 

		//BED
		else if (JLevel0 == "bed-room") {
			switch (JLevel1) {
			case "lamp":
				itemList = bedLampList;
				break;
			case "bedclothes":
				itemList = bedClothesList;
				break;
			case "wallpictures":
				itemList = WallPictures;
				break;
			case "posteljina":
				itemList = Posteljina;
				break;
			default:
				print ("Item list does not exist!!!");
				break;
			}
		} 

		//WARDROBE
		else if (JLevel0 == "wardrobe") {
			switch (JLevel1) {
			case "hats":
				itemList = hatsList;
				break;
			case "glasses":
				itemList = glassesList;
				break;
			case "eyes":
				itemList = eyesList;
				break;
			case "clothes":
				itemList = clothesList;
				break;
			case "sminka":
				itemList = sminkaList;
				break;
			case "sminka1":
				itemList = sminka1List;
				break;
			case "fur":
				itemList = furList;
				break;
			default:
				print ("Item list does not exist!!!");
				break;
			}
		}

		return itemList;
	}

	//Get Levels from JSON
	public List<Level> GetLevelList()
	{
		// Each entry of the Levels array needs integer id, xp and coins values. Levels are built
		// in array order.
		JsonData data = _data ["Levels"];
		List<Level> levelList = new List<Level> ();

		for (int i = 0; i < data.Count; i++) {
			Level tempLevel = new Level (
				                  (int)data[i]["id"],
				                  (int)data[i]["xp"],
				                  (int)data[i]["coins"]);

			//Add Items To Each Level
			for (int j = 0; j < allItemsList.Count; j++) {
				// Links items to a level by matching LevelUnlock to the level Id. For example,
				// level 3 receives every item with levelUnlock 3, in allItemsList order. Food is
				// not included, because GetFood fills only allFoodList.
				if (tempLevel.Id == allItemsList [j].LevelUnlock) {
					tempLevel.AddItem (allItemsList [j].ID, allItemsList [j].Title);
				}
			}

			levelList.Add (tempLevel);

		}

		return levelList;
	}
		
	public List<Food> GetFood(string JLevel1)
	{
		// Food entries also need integer restors and shelf values. FoodShelfManager uses shelf to
		// choose shelf 1, 2 or 3.
		JsonData data = _data["food"][JLevel1];
		List<Food> tempList = new List<Food> ();

		for (int i = 0; i < data.Count; i++) {
			Food food = new Food (
				                        data [i] ["id"].ToString (), 
				                        data [i] ["title"].ToString (),
				                        (int)data [i] ["levelUnlock"],
				                        (int)data [i] ["price"],
				                        (int)data [i] ["restors"],
				                        (int)data [i] ["shelf"]);
			tempList.Add (food);
			// Foods are also appended to allFoodList, which none of this class's methods read.
			allFoodList.Add (food);
		}

		return tempList;
	}

	public List<Food> GetFoodList(string JLevel1)
	{
		// Returns the shared list from Startup. An unknown type prints an error and yields a new
		// empty list.
		List<Food> itemList = new List<Food> ();

		if (JLevel1 == "desserts") {
			itemList = dessertsList;
		} else if (JLevel1 == "drinks") {
			itemList = drinksList;
		} else if (JLevel1 == "fast-food") {
			itemList = fastFoodList;
		} else if (JLevel1 == "fruits") {
			itemList = fruitsList;
		} else if (JLevel1 == "meals") {
			itemList = mealsList;
		} else if (JLevel1 == "potions") {
			itemList = potionsList;
		} else if (JLevel1 == "vegetables") {
			itemList = vegetablesList;
		} else {
			print ("ERROR! Non existant food type.");
		}

		return itemList;
	}

	public List<string> GetStringValue(string JLevel0, string JLevel1)
	{
		// Builds a new list on each call from the message field of each element in the array at
		// the given path.
		JsonData data = _data [JLevel0] [JLevel1];
		List<string> stringList = new List<string> ();

		for (int i = 0; i < data.Count; i++) {
			stringList.Add (data [i] ["message"].ToString ());
		}
		
		return stringList;
	}
}
