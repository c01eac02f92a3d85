/*
 * On start, and only outside the editor, asks the Purchaser on the "Ads" object to refresh its
 * cached store prices, then copies the five localized price strings into five Text labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrikazijLocCenu : MonoBehaviour {

	public GameObject text1;
	public GameObject text2;
	public GameObject text3;
	public GameObject text4;
	public GameObject text5;
	// Use this for initialization
	void Start () {

		if (!UnityEngine.Application.isEditor) {
			Purchaser purchaser = GameObject.Find ("Ads").GetComponent<Purchaser> ();
			// If the store is not initialized yet, OsveziCene returns early and the labels get the
			// cached values, which start empty.
			purchaser.OsveziCene ();
			text1.GetComponent<Text> ().text = Purchaser.kProductIDNonConsumable_localPrice_1;
			text2.GetComponent<Text> ().text = Purchaser.kProductIDNonConsumable_localPrice_2;
			text3.GetComponent<Text> ().text = Purchaser.kProductIDNonConsumable_localPrice_3;
			text4.GetComponent<Text> ().text = Purchaser.kProductIDNonConsumable_localPrice_4;
			text5.GetComponent<Text> ().text = Purchaser.kProductIDNonConsumable_localPrice_5;

		}
	}

	// Update is called once per frame
	void Update () {

	}
}
