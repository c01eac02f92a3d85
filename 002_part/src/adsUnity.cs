/*
 * Bridges the game to ad, analytics and purchase calls on the Android activity, kept as a single
 * instance that survives scene loads. Static helpers show or hide banners, interstitials and
 * reward videos through the activity, and skip the call in the editor. A 15-second coroutine polls
 * reward-video availability, and the activity answers through the IzAS_ methods, which toggle the
 * gift object and grant coins. Purchases are forwarded by SendMessage to the Purchaser on the
 * "Ads" object, and the no-ads flag is shared through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;

public class adsUnity : MonoBehaviour {

	public static adsUnity Instance = null;
	/// <summary>
	/// Cleared before each availability query or video show, and set true when the activity reports
	/// a reward video through IzAS_statusRewardVideo.
	/// </summary>
	public static bool IMA_rewardVideo = false;
	public static bool Ima_Banner = false;

	private bool Internet = false;
	public static bool TestBanner = false;
	public static int Banneri = 0;

	public float Time;
	public float PressedTimeFloat;
	public float GeneralTime;
	/// <summary>
	/// Becomes 1 after the no-ads purchase; while it is nonzero, ShowBanner hides the banner
	/// instead of showing it.
	/// </summary>
	public static int No_ads = 0;
		void Awake ()
		{ 
		// These resets run before the singleton check, so a duplicate instance also clears them
		// before it is destroyed.
		Banneri=0;
		TestBanner = false;

		// The current static value is the default, so a missing key keeps whatever is already set.
		No_ads = PlayerPrefs.GetInt ("no_ads", No_ads);
			// If we have already started ...
			if (Instance == null) {
				// If not, set the instance to this
				Instance = this;
				DontDestroyOnLoad (gameObject);

			}else if (Instance != this) {
				// If my instance is already set and it's not this one, destroy this one, because we
				// only need one game manager
				Destroy (gameObject);
				return;
			}
		// Started by name so that TrebaDaUgasi can stop it with the string overload of
		// StopCoroutine.
		StartCoroutine ("ProveravajVideoKaoStoTrebalostAAAAlnooooo");
			
	}

	public static void TrebaDaUgasi()
	{
		// Needs Awake to have set Instance first.
		Instance.StopCoroutine ("ProveravajVideoKaoStoTrebalostAAAAlnooooo");
	}
	IEnumerator ProveravajVideoKaoStoTrebalostAAAAlnooooo() {
		while (true) {
			yield return new WaitForSeconds (15);
			// Every 15 seconds the activity is asked about a reward video, but only while no
			// arrangement is active and the xylophone is closed.
			if (!Managers.Arrangement.isActiveArrangment && !Managers.Arrangement.isActiveArrangment && !Xylophone.IsOpenXyl)
				ImaLiVideoReward();

		}
	}
	void TimeNow()
	{
		Time = DateTimeNowInMin ();
		PlayerPrefs.SetFloat ("TimeADS", Time);
	}

	void PressedTimeFunc()
	{
		PressedTimeFloat = PressedTime ();
	}

	int DateTimeNowInMin()
	{
		// Takes only the minute of the hour times 60, so 14:25 gives 1500 and the hour is dropped.
		return System.DateTime.Now.Minute*60;
	}

	int PressedTime()
	{
		return System.DateTime.Now.Minute*60;
	}

	public void No_Ads() {

		// The purchase finishes asynchronously in ProcessPurchase, so the re-read below sees 1
		// only if the flag is already saved.
		GameObject.Find("Ads").SendMessage("BuyNonConsumable_5");
		No_ads = PlayerPrefs.GetInt ("no_ads",No_ads);
	}


	public static void ShowInterstitial(string ReklamePozicija)
	{
		if (!Application.isEditor) {
			// Gets the current activity from UnityPlayer and calls its named Java method with the
			// position string.
			using (AndroidJavaClass njc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject no = njc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					no.Call ("Eclipse_Reklame", ReklamePozicija);
				}
			}
		}
	}
	public static void ShowBanner()
	{
		if (No_ads == 0) {

				if (!Application.isEditor) {
					using (AndroidJavaClass njc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
						using (AndroidJavaObject no = njc.GetStatic<AndroidJavaObject> ("currentActivity")) {
							no.Call ("ShowBanner", string.Empty);
						}
					}
				} 
				

		}
		else{
			
			HideBanner ();
		}
	}
	public void Banerce(string BanerIma)
	{
		// Banerce and BanerceGAsi are reached by SendMessage with a string argument that they
		// ignore, and they drive the banner animator's "parametar" value.
		Managers.Room.Baner.SetInteger("parametar",1);
	}
	public void BanerceGAsi(string GasiBaner)
	{
			Managers.Room.Baner.Play("nevidese");

		Managers.Room.Baner.SetInteger("parametar",0);
	}
	public static void HideBanner()
	{
			if (!Application.isEditor) {
				using (AndroidJavaClass njc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject no = njc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						no.Call ("HideBanner", string.Empty);
					}
				}
			} 
	}

	public void ImaLiVideoReward()
	{
		IMA_rewardVideo=false;
			// The activity's answer arrives later through IzAS_statusRewardVideo.
			if (!Application.isEditor) {
				using (AndroidJavaClass njc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject no = njc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						no.Call ("ImaLiVideoReward", string.Empty);
					}
				}
			} 


	}
	public static void ShowRewardVide0()
	{
		// Hides the gift and clears the flag before showing, so the gift only reappears after a
		// new availability report.
		Managers.Room.Gift.SetActive (false);
		IMA_rewardVideo=false;
		Debug.Log("VideoShow");
		
		if (!Application.isEditor) {
			using (AndroidJavaClass njc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject no = njc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					no.Call ("ShowRewardVide0", string.Empty);
				}
			}
		} 
	}
	//*********FLURRY FUNKCIJE
	public void FlurryFunkcija(string str)
	{
		if (!Application.isEditor) {
			using (AndroidJavaClass njc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject no = njc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					no.Call ("callFlurry", str);
				}
			}
		}

	}
	public void ReklamaHapiness(){
		// Sends the event only once GeneralTime is above 180; the name ends in "***" and the
		// loaded scene index, for example "EatButton***2".
		if (GeneralTime > 180f) {
			FlurryFunkcija ("HappynesButton***" + Application.loadedLevel.ToString ());
			print ("HappynesButton***" + Application.loadedLevel.ToString ());
		}

	}
	public void ReklamaEat(){
		if (GeneralTime > 180f) {
			FlurryFunkcija ("EatButton***" + Application.loadedLevel.ToString ());
			print ("EatButton" + Application.loadedLevel.ToString ());
		}
	}
	public void ReklamaWc(){
		if (GeneralTime > 180f) {
			FlurryFunkcija ("WCButton***" + Application.loadedLevel.ToString ());
			print ("WCButton" + Application.loadedLevel.ToString ());
		}
	}
	public void ReklamaSleep(){
		if (GeneralTime > 180f) {
			FlurryFunkcija ("SleepButton***" + Application.loadedLevel.ToString ());
			print ("SleepButton" + Application.loadedLevel.ToString ());
		}
	}
	public void ReklamaMiniGame1(){
		if (GeneralTime > 180f) {
			FlurryFunkcija ("MiniGame1n***" + Application.loadedLevel.ToString ());
			print ("MiniGame1" + Application.loadedLevel.ToString ());
		}
	}
	public void ReklamaMiniGame2(){
		if (GeneralTime > 180f) {
			FlurryFunkcija ("MiniGame2***" + Application.loadedLevel.ToString ());
			print ("MiniGame2" + Application.loadedLevel.ToString ());
		}

	}
	public void ReklamaMiniGame3(){
		if (GeneralTime > 180f) {
			FlurryFunkcija ("MiniGame3***" + Application.loadedLevel.ToString ());
			print ("Mini3" + Application.loadedLevel.ToString ());
		}

	}
	public void ReklamaMiniGame4(){
		if (GeneralTime > 180f) {
			FlurryFunkcija ("MiniGame4***" + Application.loadedLevel.ToString ());
			print ("Mini4" + Application.loadedLevel.ToString ());
		}

	}
	public void ReklamaMiniGame5(){
		if (GeneralTime > 180f) {
			FlurryFunkcija ("MiniGame5***" + Application.loadedLevel.ToString ());
			print ("Mini5" + Application.loadedLevel.ToString ());
		}

	}

	//MONETIZ FUNCKIJE SAKRITE U ADS GO
	public void Buy1000()
	{
		// Buy1000 to Buy5000 map to Purchaser products 1 to 4, which add 200, 400, 600 and 800
		// coins in ProcessPurchase.
		GameObject.Find("Ads").SendMessage("BuyNonConsumable_1");
	}

	public void Buy2000()
	{
		GameObject.Find("Ads").SendMessage("BuyNonConsumable_2");
	}

	public void Buy4000()
	{
		GameObject.Find("Ads").SendMessage("BuyNonConsumable_3");
	}

	public void Buy5000()
	{
		GameObject.Find("Ads").SendMessage("BuyNonConsumable_4");
	}

	//KALBEK FUNKCIJE IZ AS
	public void IzAS_statusRewardVideo(string test)
	{
		// The gift is shown only while the xylophone is closed, so that it does not appear over
		// it.
		if (!Xylophone.IsOpenXyl)
		{
			Managers.Room.Gift.SetActive(true);
		}
		else if (Xylophone.IsOpenXyl)
		{
			Managers.Room.Gift.SetActive(false);
		}
		IMA_rewardVideo = true;
		
	}
	public void IzAS_OdgledaoVideo (string kojivideo) 
	{
		// Each finished video adds 100 coins and saves the total under "coins" at once.
		Managers.Coin.value += 100;
		
		PlayerPrefs.SetInt ("coins", Managers.Coin.value);
		PlayerPrefs.Save ();
		
	}
					
}
