/*
 * Drives the arrangement (furnishing) screen: it shows the title, price and unlock level of the
 * item currently offered by the last used InstantiateItems, plays sounds while browsing, charges
 * coins and records a purchase, and switches arrangement mode on or off. SetDisplayText caches the
 * price and unlock level that BuyItem later checks, so it must run for the shown item before a
 * purchase. _lastInstanciateItemsUsed is assigned from outside and must be set before browsing,
 * buying or selecting. Leaving arrangement mode makes every tagged item container place and save
 * its chosen item.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ArrangementManager : MonoBehaviour, IGameManager
{
	public ManagerStatus status { get; private set; }
	/// <summary>
	/// One audio source plays both sounds: the browse click (Klip) and the select sound (Select).
	/// </summary>
	public AudioSource Next;
	public AudioClip Klip; 
	public AudioClip Select; 

	//Text u Arrangement panelu kupovine
	public Text itemTitle;
	public Text itemUnlockLevelText;
	public Text itemPriceText;

	//Items u arrangement panelu
	public GameObject buyButton;
	public GameObject selectButton;
	public GameObject levelUnlockDisplay;
	public GameObject lockImage;

	//Ostalo u Arrangement panelu
	public GameObject arrangementPanel;
	public GameObject enterArrangementButton;
	public GameObject exitArrangementButton;
	[HideInInspector]
	public InstantiateItems _lastInstanciateItemsUsed;

	[HideInInspector]
	public GameObject _displayCanvas;

	public GameObject Icons1;
	public GameObject Icons2;
	public GameObject Icons3;
	public GameObject Icons4;
	public GameObject Icons5;

	GameObject houseArrangementCanvas;
	/// <summary>
	/// Cached by SetDisplayText and read by BuyItem as the purchase conditions.
	/// </summary>
	int itemUnlockLevel;
	int itemPrice;

	public Animator Anim;

	/// <summary>
	/// Set to 1 after a successful BuyItem and to 0 after a refused one or after Startup.
	/// </summary>
	public float Buyed;
	public bool isActiveArrangment;


	public void OnApplicationFocus(bool focus) {
	}


	public void Startup() {
		Buyed = 0;
		status = ManagerStatus.Started;
	}

	public void SetDisplayText(string _title, int _price, int _unlockLevel) {
		itemPrice = _price;
		itemUnlockLevel = _unlockLevel;

		// Example: player level 3 and unlock level 5 shows the lock, while level 5 hides it,
		// because the comparison is >=.
		if (Managers.Level.level >= itemUnlockLevel)
			lockImage.SetActive(false);
		else
			lockImage.SetActive(true);

		itemTitle.text = _title;
		itemPriceText.text = _price.ToString ();
		itemUnlockLevelText.text = _unlockLevel.ToString ();
	}

	public void CallNextItem() {
		NextItem_func ();
		_lastInstanciateItemsUsed.NextItem ();
	}

	public void CallPreviousItem() {
		// Going back plays the same click sound as going forward.
		NextItem_func ();
		_lastInstanciateItemsUsed.PreviousItem ();
	}

	public void BuyItem() {
		// Both bounds include equality, so 100 coins buys an item priced 100 once its unlock level
		// is reached.
		if (itemPrice <= Managers.Coin.value && Managers.Level.level >= itemUnlockLevel) {
			Managers.Coin.RemoveCoins(itemPrice);

			// Stores the purchase as a PlayerPrefs key equal to the item ID. On the next start
			// DatabaseManager.GetItems checks only whether that key exists.
			PlayerPrefs.SetInt (_lastInstanciateItemsUsed.getCurrentItem ().ID, 1);
			_lastInstanciateItemsUsed.isItemBought (true);
			buyButton.SetActive (false);
			levelUnlockDisplay.SetActive (false);
			selectButton.SetActive (true);
			// A bought item is selected at once, which plays the select sound after the coins are
			// spent.
			SelectItem ();
			Buyed = 1;
		} else {
			Buyed = 0;
		}

	}

	public void SelectItem() {
		Next.clip = Select;
		Next.Play ();
		_lastInstanciateItemsUsed.SelectItem ();
	}

	public void NextItem_func() {
		Next.clip = Klip;
		Next.Play ();
	}

	public void ArrangementMode(bool isActive) {
		isActiveArrangment = isActive;
		// The canvas comes from the room manager each time, so it follows whichever room is
		// current. The panel and enter button are hidden before the branch below decides what to
		// restore.
		houseArrangementCanvas = Managers.Room.currentArrangementCanvas;
		houseArrangementCanvas.SetActive (isActive);
		arrangementPanel.SetActive (false);
		enterArrangementButton.SetActive (false);
		Managers.Room.ArrangeIcon.SetActive (!isActive);
		exitArrangementButton.SetActive (isActive);

		if (isActive) {
			enterArrangementButton.SetActive (false);
			Anim.Play ("mrsupizdumaterinu");
			Icons1.SetActive (false);
			Icons2.SetActive (false);
			Icons3.SetActive (false);
			Icons4.SetActive (false);
			Icons5.SetActive (false);
		} else if (!isActiveArrangment) {
			Icons1.SetActive (true);
			Icons2.SetActive (true);
			Icons3.SetActive (true);
			Icons4.SetActive (true);
			Icons5.SetActive (true);
			Anim.Play ("iddle");
			enterArrangementButton.SetActive (true);
		}

		if (!isActive) {
			// Only when leaving: every object tagged item-container that has an InstantiateItems
			// component places its selected item and saves it. Tagged objects without the
			// component are skipped.
			GameObject[] currentItemsUsed = GameObject.FindGameObjectsWithTag ("item-container");
			for (int i = 0; i < currentItemsUsed.Length; i++) {
				InstantiateItems instantiateScript = currentItemsUsed [i].GetComponent<InstantiateItems> ();
				if (instantiateScript != null) {
					instantiateScript.InstantiateSelectedItem ();
					instantiateScript.SaveItemsUsed ();
				}
			}
		}
	}

	public void EnterArangment()
	{
		// Entry is delayed by one second; ArrangementMode(true) runs only after the coroutine's
		// wait ends.
		StartCoroutine (IconClick (1f));

	}

	/// <summary>
	/// The parameter named Time hides UnityEngine.Time inside this method.
	/// </summary>
	private IEnumerator IconClick(float Time)
	{
		yield return new WaitForSeconds (Time);
		this.ArrangementMode (true);
	}
}
