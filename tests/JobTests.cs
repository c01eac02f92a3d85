/*
 * Runs one xUnit test per game job against the room scene, each on the fresh engine and prefs file
 * that Game's constructor sets up. A test seeds saved keys through Start, drives the game with
 * text commands handed to Host (send, wait, tap, drag, press, release, key, toggle, trigger,
 * focus), then checks Managers, scene objects, PlayerPrefs and printed lines. Restart quits, saves
 * and relaunches, so a test can check what survives a new session. Paired waits bracket a timed
 * change: a check after the shorter wait shows it has not happened yet, and one after the longer
 * wait shows it has.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of shared/JOBS.md, in its order, through the room scene.</summary>
public class JobTests : Game
{
	[Fact]
	public void Job01_StartTheGame()
	{
		// Level 2 with 3 of 30 xp: the 27 xp sent below reaches exactly 30, so the level becomes 3
		// and 100 coins are added, taking 70 to 170.
		Start(("coins", 70), ("level", 2), ("xp", 3f), ("xpToLevelUp", 30f));
		Assert.Equal(70, Coins);
		Assert.Equal(new[] { 5, 10, 30, 60 }, Managers.Database.GetLevelList().Select(l => l.Xp));
		Assert.True(Printed("android: ShowBanner()"));
		Do("send GameManagers addXp 27");
		Assert.Equal((3, 170), (Managers.Level.level, Coins));
		Do("wait 0.5");
		Assert.Equal(new Vector3(-9.5f, 2.6f, -7f), Obj("Character").transform.position);
	}

	[Fact]
	public void Job02_ArrangeTheFurniture()
	{
		Start(("coins", 500), ("level", 2));
		// Entering arrangement takes more than 0.9 s and at most 1.1 s: nothing shows after 0.9 s,
		// and everything shows after 0.2 s more.
		Do("send GameManagers EnterArangment", "wait 0.9");
		Assert.False(Managers.Arrangement.isActiveArrangment || Managers.Room.currentArrangementCanvas.activeSelf || Managers.Arrangement.exitArrangementButton.activeSelf);
		Do("wait 0.2", "send tv CicleItems");
		Assert.True(Managers.Arrangement.isActiveArrangment && Managers.Room.currentArrangementCanvas.activeSelf && Managers.Arrangement.exitArrangementButton.activeSelf);
		// The first cycle shows the Flat TV, at price 100 and unlock level 2, which this level-2
		// start meets, so the lock image stays hidden.
		Assert.Equal(("Flat TV", "100", "2"), (Title, Text("GameManagers.itemPriceText"), Text("GameManagers.itemUnlockLevelText")));
		Assert.Equal("tv-2(Clone)", Obj("tv").transform.Cast<Transform>().Single().name);
		Assert.False(Active("GameManagers.lockImage"));
		Do("send tv CicleItems");
		// The next item, Big TV, shows the lock image at level 2.
		Assert.Equal("Big TV", Title);
		Assert.True(Active("GameManagers.lockImage"));
		// Going back and buying the Flat TV takes 100 of the 500 coins and stores the purchase
		// under the key tv-2.
		Do("send GameManagers CallPreviousItem", "send GameManagers BuyItem");
		Assert.Equal(400, Coins);
		Assert.True(PlayerPrefs.HasKey("tv-2"));
		Assert.True(Active("GameManagers.selectButton") && !Active("GameManagers.buyButton"));
		Do("send GameManagers ArrangementMode false");
		// Leaving arrangement saves the chosen item's index, here 1, for this room slot.
		Assert.Equal(1, PlayerPrefs.GetInt("living-room.tv.0._selectedItem"));
		// After a restart the bought TV is still placed and still counts as owned, so Select shows
		// instead of Buy.
		Restart();
		Assert.Equal("tv-2(Clone)", Obj("tv").transform.Cast<Transform>().Single().name);
		Do("send GameManagers EnterArangment", "wait 1.1", "send tv CicleItems", "send GameManagers CallPreviousItem");
		Assert.Equal("Flat TV", Title);
		Assert.True(Active("GameManagers.selectButton") && !Active("GameManagers.buyButton"));
	}

	[Fact]
	public void Job03_Coins()
	{
		Start(("coins", 30));
		// A watched reward video adds 100 (30 to 130), reaching level 2 at 5 xp adds 50 (180), and
		// the shelf item costs 10 (170), which a restart keeps.
		Do("send Ads IzAS_OdgledaoVideo video");
		Assert.Equal(130, Coins);
		Do("send GameManagers addXp 5");
		Assert.Equal(180, Coins);
		Do("tap shelf1-2");
		Assert.Equal(170, Coins);
		Restart();
		Assert.Equal(170, Coins);
	}

	[Fact]
	public void Job04_XpAndLevels()
	{
		Start();
		// One play bump levels up between 0.3 s and 0.4 s later, and the splash shows level 2 and
		// its 50-coin reward.
		Do("send GameManagers IncPlayValue", "wait 0.3");
		Assert.Equal(1, Managers.Level.level);
		Do("wait 0.1");
		Assert.Equal(2, Managers.Level.level);
		Assert.True(Active("GameManagers.levelUpCanvas"));
		Assert.Equal(("2", "50"), (Text("GameManagers.levelUpLevel"), Text("GameManagers.levelUpCoins")));
		// The splash lists 25 items as children of this group, and ExitLevelUpSplash removes them
		// all.
		Transform group = Obj("GameManagers.ItemsGroupe").transform;
		Assert.Equal(25, group.Cast<Transform>().Count());
		Assert.Contains("Flat TV", group.Cast<Transform>().Select(i => i.FindChild("Text").GetComponent<Text>().text));
		Do("wait 1");
		// A second later the new level is saved with 5 xp toward the next threshold of 10, the
		// second value of the list checked in Job01.
		Assert.Equal((2, 5f, 10f), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetFloat("xp"), PlayerPrefs.GetFloat("xpToLevelUp")));
		Do("send GameManagers ExitLevelUpSplash");
		Assert.Empty(group);
	}

	[Fact]
	public void Job05_FoodStore()
	{
		Start(("coins", 100));
		// The first shelf is Desserts at 10 coins for +15%; two NextShelf calls reach Fast Food,
		// whose first item costs 20, so the tap takes 100 to 80.
		Assert.Equal(("Desserts", "10", "+15%"), (Text("GameManagers.FoodTypeDisplay"), Text("GameManagers.shelf1Price"), Text("GameManagers.shelf1Restors")));
		Do("send GameManagers NextShelf", "send GameManagers NextShelf");
		Assert.Equal(("Fast Food", "20", "+25%", "30", "+30%"), (Text("GameManagers.FoodTypeDisplay"), Text("GameManagers.shelf1Price"),
			Text("GameManagers.shelf1Restors"), Text("GameManagers.shelf2Price"), Text("GameManagers.shelf2Restors")));
		Assert.Equal("food-fast-food-1", Texture("shelf1-1"));
		Do("tap shelf1-1");
		Assert.Equal(80, Coins);
		Assert.Equal(1, Managers.Inventory.GetItemCount("food-fast-food-1"));
		// The inventory is saved as id*count* pairs run together in one string.
		Assert.Equal("food-fast-food-1*1*", PlayerPrefs.GetString("_items"));
	}

	[Fact]
	public void Job06_Fridge()
	{
		// Four foods with counts 2, 1, 3 and 1 are saved, and the fridge has three slots.
		Start(("_items", "food-fast-food-1*2*food-drinks-1*1*food-fruits-1*3*food-meals-1*1*"));
		string[] Slots() => new[] { 1, 2, 3 }.Select(i => Texture("fridge" + i) + " " + Text("fridge" + i + "-count")).ToArray();
		Do("send GameManagers FillEmptySlots");
		// Filling shows the first three foods with their counts, while the saved string drops one
		// from each shown food (2 to 1, 1 to 0, 3 to 2); meals, not shown, keeps 1.
		Assert.Equal(new[] { "food-fast-food-1 2", "food-drinks-1 1", "food-fruits-1 3" }, Slots());
		Assert.Equal("food-fast-food-1*1*food-drinks-1*0*food-fruits-1*2*food-meals-1*1*", PlayerPrefs.GetString("_items"));
		// One move right shifts every food one slot left, so drinks come first and meals enter the
		// third slot.
		Do("send GameManagers MoveFoodRight");
		Assert.Equal(new[] { "food-drinks-1 1", "food-fruits-1 3", "food-meals-1 1" }, Slots());
		// A second move right brings fast food back to the first slot, and one move left returns
		// drinks there.
		Do("send GameManagers MoveFoodRight");
		Assert.Equal("food-fast-food-1 2", Slots()[0]);
		Do("send GameManagers MoveFoodLeft");
		Assert.Equal("food-drinks-1 1", Slots()[0]);
	}

	[Fact]
	public void Job07_Hunger()
	{
		// A saved 50 reads 49 once started. Feeding 10 and then 15 gives 49 + 25 = 74 and level 3;
		// 40 more stops at the cap of 100, and a minute later hunger has dropped by 1.
		Start(("eatValue", 50f));
		EatManager eat = Managers.Player.eat;
		Assert.Equal(49f, eat.value);
		Do("send GameManagers IncEatValue 10", "wait 0.5", "send GameManagers IncEatValue 15", "wait 3");
		Assert.Equal(74f, eat.value);
		Assert.Equal((3, 10f), (Managers.Level.level, PlayerPrefs.GetFloat("xp")));
		Do("send GameManagers IncEatValue 40", "wait 5");
		Assert.Equal(100f, eat.value);
		Do("wait 60");
		Assert.Equal(99f, eat.value);
	}

	[Fact]
	public void Job08_Happiness()
	{
		// The same start loss of 1 applies; one play bump adds 10 (49 to 59) within 1.5 s and
		// reaches level 2, and a further minute costs 1 point.
		Start(("playValue", 50f));
		PlayManager play = Managers.Player.play;
		Assert.Equal(49f, play.value);
		Do("send GameManagers IncPlayValue", "wait 1.5");
		Assert.Equal(59f, play.value);
		Assert.Equal(2, Managers.Level.level);
		Do("wait 60");
		Assert.Equal(58f, play.value);
	}

	[Fact]
	public void Job09_TimeAway()
	{
		Start(("playValue", 80f), ("eatValue", 80f));
		// Losing focus saves the time in seconds, a count above 31 days (2,678,400), and playValue
		// already lowered from 80 to 79.
		Do("focus off");
		int saved = PlayerPrefs.GetInt("timeOnSave");
		Assert.True(saved > 31 * 24 * 3600);
		Assert.Equal(79f, PlayerPrefs.GetFloat("playValue"));
		// Moving the saved time one hour back makes the next launch count an hour away, which
		// brings both values from 79 down to about 19.
		Restart(() => PlayerPrefs.SetInt("timeOnSave", saved - 3600));
		Do("wait 0.2");
		Assert.InRange(Managers.Player.play.value, 18.9f, 19f);
		Assert.InRange(Managers.Player.eat.value, 18.9f, 19f);
	}

	[Fact]
	public void Job10_CleanlinessAndBath()
	{
		// The saved 50 reads 49 at start. Each drag naming soap-collider makes one foam sphere,
		// two in all, and the third drag, without it, makes none.
		Start(("StrokaLevel1", 50));
		Assert.Equal(49, Stroksi.StrokaLevel);
		Do("press Soap", "drag -9 3 soap-collider", "drag -9 3 soap-collider", "drag -9 3", "release");
		GameObject[] foam = GameObject.FindGameObjectsWithTag("sope-sphere");
		Assert.Equal(2, foam.Length);
		Do("wait 1");
		Assert.Equal(new Vector3(-8f, 3f, -6.7f), Obj("Soap").transform.position);
		// A second after release the soap sits at (-8, 3, -6.7). Two shower drags bring
		// cleanliness to 100 and save it, while the foam falls at 0.8 and shrinks below scale 1.
		Do("press Shower", "drag -9.5 4", "drag -9.5 4");
		Assert.Equal(100, Stroksi.StrokaLevel);
		Assert.Equal(100, PlayerPrefs.GetInt("StrokaLevel1"));
		Assert.Equal(-0.8f, foam[0].GetComponent<Rigidbody>().velocity.y);
		Assert.True(foam[0].transform.localScale.x < 1);
		// Each trigger removes one foam sphere: of the two made, one is left after BubbleDestroyer
		// and none after ParticleCollider.
		Do("release", "trigger BubbleDestroyer sope-sphere(Clone)");
		Assert.Single(GameObject.FindGameObjectsWithTag("sope-sphere"));
		Do("trigger ParticleCollider sope-sphere(Clone)");
		Assert.Empty(GameObject.FindGameObjectsWithTag("sope-sphere"));
		// After 62 s cleanliness has dropped by 1 from 100.
		Do("wait 62");
		Assert.Equal(99, Stroksi.StrokaLevel);
	}

	[Fact]
	public void Job11_CoinShopPanels()
	{
		Start();
		Ui ui = Get<Ui>("GameManagers");
		// Opening the shop and both coin panels hides the room and icon bars and the banner;
		// Escape then closes the shop within 0.3 s without opening the pause.
		Do("send GameManagers OpenShop", "send GameManagers OpenBuy", "send GameManagers TurnOn");
		Assert.True(ui.ShopPanelMain.activeSelf && ui.BuyCoinsPanel.activeSelf && ui.OpenFreeCoinsPanel.activeSelf);
		Assert.False(ui.Rooms.activeSelf || ui.Icons.activeSelf);
		Assert.True(Printed("android: HideBanner()"));
		Do("key Escape", "wait 0.3");
		Assert.False(ui.ShopPanelMain.activeSelf || Managers.Room.OpenPause);
		Assert.True(ui.Rooms.activeSelf && ui.Icons.activeSelf);
		// CloseBUYfree hides both coin panels.
		Do("send GameManagers CloseBUYfree");
		Assert.False(ui.BuyCoinsPanel.activeSelf || ui.OpenFreeCoinsPanel.activeSelf);
	}

	[Fact]
	public void Job12_InAppPurchases()
	{
		Start(("coins", 10));
		Assert.Equal("0.99 €", Text("price1"));
		StandInStore.Current.ApproveNext();
		Do("send Ads Buy1000");
		Assert.Equal(210, Coins);
		StandInStore.Current.ApproveNext();
		Do("send Ads Buy5000");
		Assert.Equal(1010, Coins);
		StandInStore.Current.ApproveNext();
		Do("send Ads No_Ads");
		// Buying no-ads saves no_ads = 1, after which TurnOff only hides the banner and a restart
		// shows none.
		Assert.Equal(1, PlayerPrefs.GetInt("no_ads"));
		ClearOutput();
		Do("send GameManagers TurnOff");
		Assert.True(Printed("android: HideBanner()") && !Printed("ShowBanner"));
		Do("send Ads RestorePurchases");
		Assert.True(Printed("RestorePurchases FAIL. Not supported on this platform. Current = Android"));
		Restart();
		Assert.False(Printed("ShowBanner"));
	}

	[Fact]
	public void Job13_AdsAndAnalytics()
	{
		Start();
		Assert.True(Printed("android: ShowBanner()"));
		// PrikaziBaner sets the banner parameter to 1; SakrijBaner sets it back to 0 and moves to
		// the nevidese state.
		Animator banner = Managers.Room.Baner;
		Do("send GameManagers PrikaziBaner");
		Assert.Equal(1, banner.parameters["parametar"]);
		Do("send GameManagers SakrijBaner");
		Assert.Equal(("nevidese", 0), (banner.state, banner.parameters["parametar"]));
		// After 15 s the game asks whether a reward video is ready; answering ready shows the
		// gift, and showing the video hides it again.
		Do("wait 15");
		Assert.True(Printed("android: ImaLiVideoReward()"));
		Do("send Ads IzAS_statusRewardVideo ready");
		Assert.True(Managers.Room.Gift.activeSelf);
		Do("send Ads ShowRewardVide0");
		Assert.False(Managers.Room.Gift.activeSelf);
		// The finished video leaves 100 coins, and each of the three sends shows up as a printed
		// platform call.
		Do("send Ads IzAS_OdgledaoVideo done", "send Ads ShowInterstitial Home", "send Ads ReklamaEat");
		Assert.Equal(100, Coins);
		Assert.True(Printed("android: ShowRewardVide0()") && Printed("android: Eclipse_Reklame(Home)") && Printed("android: callFlurry(EatButton***0)"));
	}

	[Fact]
	public void Job14_Notifications()
	{
		Start();
		// Sending prints a 3600-second notification with one of the two messages; a second send
		// prints nothing, so the first send used up the queue.
		Do("send GameManagers QueueNotification 3600 hungry", "send GameManagers QueueNotification 3600 bored", "send GameManagers SendQueuedNotification");
		Assert.True(Printed("android: SandNotification(3600-I am hungry!)") || Printed("android: SandNotification(3600-Feed me, please!)"));
		ClearOutput();
		Do("send GameManagers SendQueuedNotification");
		Assert.False(Printed("SandNotification"));
	}

	[Fact]
	public void Job15_SoundAndMicrophone()
	{
		// Microphone input is set before Start. MicrophoneRepeat's clip holds the sample doubled
		// (0.25 to 0.5), while the recording, which plays back between 2.9 s and 3.1 s later,
		// holds it unchanged.
		Engine.MicrophoneInput = new[] { 0.25f };
		Start();
		var buffer = new float[1];
		Get<MicrophoneRepeat>("MicrophoneRepeat").audioSource.clip.GetData(buffer, 0);
		Assert.Equal(0.5f, buffer[0]);
		AudioSource recorder = Get<AudioSource>("GameManagers");
		Do("send GameManagers Recodring", "wait 2.9");
		Assert.False(recorder.isPlaying);
		Do("wait 0.2");
		Assert.True(recorder.isPlaying);
		recorder.clip.GetData(buffer, 0);
		Assert.Equal(0.25f, buffer[0]);
		// The first toggle sets the mixer to -80 and Sound1 to 2, the second sets -3.9 and 1, and
		// the third returns to -80, which is still the volume after a restart.
		Do("toggle GameManagers.isSoundOn");
		Get<MicControlC>("GameManagers").mixer.GetFloat("MasterVolume", out float volume);
		Assert.Equal((-80f, 2f), (volume, PlayerPrefs.GetFloat("Sound1")));
		Do("toggle GameManagers.isSoundOn");
		Get<MicControlC>("GameManagers").mixer.GetFloat("MasterVolume", out volume);
		Assert.Equal((-3.9f, 1f), (volume, PlayerPrefs.GetFloat("Sound1")));
		Do("toggle GameManagers.isSoundOn");
		Restart();
		Assert.True(Get<MicControlC>("GameManagers").isSoundOn.isOn);
		Get<MicControlC>("GameManagers").mixer.GetFloat("MasterVolume", out volume);
		Assert.Equal(-80f, volume);
	}

	[Fact]
	public void Job16_MiniGames()
	{
		Start();
		MiniGames mini = Get<MiniGames>("MiniGames");
		// Opening mini games moves the character to PausePosition and saves OpenMini = 1; Close
		// sets it back to 0.
		Do("tap MiniGames");
		Assert.True(mini.MiniGamesPanel.activeSelf && !mini.HudCanvas.activeSelf);
		Assert.Equal((1, Managers.Room.PausePosition), (PlayerPrefs.GetInt("OpenMini"), Obj("Character").transform.position));
		Do("send MiniGames Close");
		Assert.False(mini.MiniGamesPanel.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("OpenMini"));
		// OpenMiniButton plays the MiniGame state, and the panel comes back between 0.9 s and 1.1
		// s later.
		Do("send MiniGames OpenMiniButton", "wait 0.9");
		Assert.Equal("MiniGame", mini.MiniGame.state);
		Assert.False(mini.MiniGamesPanel.activeSelf);
		Do("wait 0.2");
		Assert.True(mini.MiniGamesPanel.activeSelf);
		// After a restart the panel is open. OpenJump loads level 3 within 0.5 s, after which the
		// room's GameManagers is gone.
		Restart();
		Assert.True(Get<MiniGames>("MiniGames").MiniGamesPanel.activeSelf);
		Do("send GameManagers OpenJump", "wait 0.5");
		Assert.True(Printed("Loaded level 3"));
		Assert.Equal(3, Application.loadedLevel);
		Assert.Null(Obj("GameManagers"));
	}

	[Fact]
	public void Job17_PauseAndQuit()
	{
		Start();
		// Escape pauses, showing the quit panel and moving the character to PausePosition, and
		// NoQuit undoes both; with the settings panel open, Escape closes that panel instead of
		// pausing.
		Do("key Escape");
		Assert.True(Managers.Room.OpenPause && Managers.Room.QuitPanel.activeSelf);
		Assert.Equal(Managers.Room.PausePosition, Obj("Character").transform.position);
		Do("send GameManagers NoQuit");
		Assert.False(Managers.Room.OpenPause || Managers.Room.QuitPanel.activeSelf);
		Do("send SettingsPanel SetActive true", "key Escape", "wait 0.3");
		Assert.False(Active("SettingsPanel") || Managers.Room.OpenPause);
		// Quit asks the engine to stop and leaves the saved keys, firstLaunch among them, in the
		// prefs file.
		Do("send GameManagers Quit");
		Assert.True(Engine.QuitRequested);
		Assert.Contains("firstLaunch", File.ReadAllText(Engine.PrefsFile));
	}

	[Fact]
	public void Job18_Xylophone()
	{
		Start();
		Xylophone xylophone = Get<Xylophone>("Xylophone");
		// The xylophone opens between 0.4 s and 0.5 s after GoXyl and hides the player UI, volume
		// and arrange icons; Escape closes it and restores them, whether pressed once it is open
		// or only 0.1 s in.
		Do("send Xylophone GoXyl", "wait 0.4");
		Assert.True(Xylophone.IsOpenXyl);
		Assert.False(Active("Ksilofon"));
		Do("wait 0.1");
		Assert.True(Active("Ksilofon") && xylophone.KsilBack.activeSelf);
		Assert.False(xylophone.PlayerUI.activeSelf || Managers.Room.Volume.activeSelf || Managers.Room.ArrangeIcon.activeSelf);
		Do("key Escape", "wait 0.3");
		Assert.False(Xylophone.IsOpenXyl || Active("Ksilofon") || Managers.Room.OpenPause);
		Assert.True(xylophone.PlayerUI.activeSelf && Managers.Room.Volume.activeSelf);
		Do("send Xylophone GoXyl", "wait 0.1", "key Escape", "wait 0.6");
		Assert.False(Xylophone.IsOpenXyl || Active("Ksilofon") || Managers.Room.OpenPause);
		Assert.True(xylophone.PlayerUI.activeSelf && Managers.Room.Volume.activeSelf);
	}

	[Fact]
	public void Job19_GuitarShow()
	{
		Start();
		PlayGuitar guitar = Get<PlayGuitar>("Guitar");
		// The curtain drops at once; the guitar appears and plays by 3.6 s, stops by 11.6 s, and
		// by 16.6 s the icons are back and the show is closed.
		Do("send Guitar ZavesaDrop");
		Assert.True(PlayGuitar.isOpen && guitar.Zavesa.activeSelf);
		Assert.False(guitar.Ikonica1.activeSelf || guitar.Ikonica7.activeSelf || guitar.GitaraObjekat.activeSelf);
		Do("wait 3.6");
		Assert.True(guitar.GitaraObjekat.activeSelf && guitar.Gitara.isPlaying);
		Do("wait 8");
		Assert.False(guitar.Gitara.isPlaying);
		Assert.False(guitar.Ikonica1.activeSelf);
		Do("wait 5");
		Assert.True(guitar.Ikonica1.activeSelf && guitar.Ikonica7.activeSelf);
		Assert.False(PlayGuitar.isOpen || guitar.Zavesa.activeSelf || guitar.GitaraObjekat.activeSelf);
	}

	[Fact]
	public void Job20_Reactions()
	{
		Start();
		PandaSmrdi panda = Get<PandaSmrdi>("Character");
		CharacterSoundPlayer voice = Get<CharacterSoundPlayer>("Character");
		Stolica chair = Get<Stolica>("Stolica");
		// Taps during arrangement play nothing; after leaving it, the same taps start the panda
		// animation and all three sounds, with the voice playing Anim_1.
		Do("send GameManagers EnterArangment", "wait 1.1", "tap Character", "tap Stolica");
		Assert.False(panda.MusicLive.isPlaying || voice.MusicLive.isPlaying || chair.MusicLive.isPlaying);
		Do("send GameManagers ArrangementMode false", "tap Character", "tap Stolica");
		Assert.Equal("panda", panda._anim.state);
		Assert.True(panda.MusicLive.isPlaying && voice.MusicLive.isPlaying && chair.MusicLive.isPlaying);
		Assert.Same(voice.Anim_1, voice.MusicLive.clip);
		// Dragging right and then left turns the eyes' y rotation from positive to negative.
		Do("drag 5 0");
		Quaternion right = Get<RotateEyes>("Character").lookingObj.rotation;
		Do("drag -5 0");
		Assert.True(right.y > 0 && Get<RotateEyes>("Character").lookingObj.rotation.y < 0);
		Do("send GameManagers PlayCoinSound", "send GameManagers ShowMusic");
		Assert.Same(Get<UISoundPlayer>("GameManagers").CoinSound, Get<AudioSource>("GameManagers").clip);
		Assert.True(Get<AudioSource>("GameManagers").isPlaying && Get<BuyCoins>("GameManagers").BuyAudio.isPlaying);
	}

	[Fact]
	public void Job21_Rooms()
	{
		Start();
		// Losing focus removes ZZZ and saves lastLoadedRoom; regaining focus while paused keeps
		// the global audio silent until NoQuit.
		Assert.NotNull(Obj("ZZZ"));
		Do("focus off");
		Assert.Null(Obj("ZZZ"));
		Assert.Contains("lastLoadedRoom", File.ReadAllText(Engine.PrefsFile));
		Do("key Escape", "focus on");
		Assert.False(Managers.Room.GlobalAudioSource.isPlaying);
		Do("send GameManagers NoQuit");
		Assert.True(Managers.Room.GlobalAudioSource.isPlaying && Managers.Room.HUD.activeSelf && Managers.Room.ArrangeIcon.activeSelf);
	}

	[Fact]
	public void Job22_SceneHelpers()
	{
		Start();
		// Moving starts falling at -1 and has stopped 1.5 s later; the GUI label is drawn at (440,
		// 50, 200, 30).
		Assert.Equal(-1f, Get<Rigidbody>("Moving").velocity.y);
		Assert.False(Get<GymWorkOut>("Character").Tegovi1.activeSelf || Get<NovoGrebanje>("Character").Grebe.activeSelf);
		Assert.Contains("(440, 50, 200, 30) Click Here", Engine.Drawn);
		Get<MeshRenderer>("Character").material.color = new Color(1, 0, 0, 1);
		Do("wait 1.5");
		// The Stroka overlay takes the renderer's red color with alpha 0.
		Assert.Equal(new Color(1, 0, 0, 0), Get<StrokaTekstura>("Character").Stroka.color);
		Assert.Null(Obj("destroyz"));
		Assert.Equal(0f, Get<Rigidbody>("Moving").velocity.y);
		// Close also leaves arrangement mode.
		Do("send GameManagers EnterArangment", "wait 1.1", "send GameManagers Close");
		Assert.False(Managers.Arrangement.isActiveArrangment);
	}
}
