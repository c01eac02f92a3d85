/*
 * Drives the game through its Game base: each test seeds saved preferences with Start, feeds
 * scripted steps through Do (messages sent to named objects, waits, taps, presses and drags), then
 * checks PlayerPrefs, manager fields, shown texts and printed output. Restart reseeds preferences
 * in a callback and launches again, so one test can compare two starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Game
{
	[Fact]
	public void PurchaseRefusedForCoinsOrLevelChangesNothing()
	{
		// Both refusal causes are covered: here coins and level together, and after Restart 500
		// coins at level 1, so level alone must also block the TV.
		Start(("coins", 50), ("level", 2));
		Do("send GameManagers EnterArangment", "wait 1.1", "send tv CicleItems", "send GameManagers BuyItem");
		Assert.Equal(("Flat TV", 50, 0f), (Title, Coins, Managers.Arrangement.Buyed));
		Assert.False(PlayerPrefs.HasKey("tv-2"));
		Assert.True(Active("GameManagers.buyButton"));
		// Going back from the first shelf lands on potions; tapping a slot still selects its food
		// for display, but coins and the saved "_items" key stay untouched.
		Do("send GameManagers PreviousShelf", "tap shelf3-1");
		Assert.Equal("Hunger Potion", Get<BuyFood>("shelf3-1").food.Title);
		Do("send GameManagers NextShelf", "send GameManagers NextShelf", "send GameManagers NextShelf", "tap shelf3-1");
		Assert.Equal("Taco", Get<BuyFood>("shelf3-1").food.Title);
		Assert.Equal(50, Coins);
		Assert.False(PlayerPrefs.HasKey("_items"));
		// The callback runs before the second launch, so these values replace the seeded ones.
		Restart(() => { PlayerPrefs.SetInt("coins", 500); PlayerPrefs.SetInt("level", 1); });
		Do("send GameManagers EnterArangment", "wait 1.1", "send tv CicleItems", "send GameManagers BuyItem");
		Assert.Equal(500, Coins);
		Assert.False(PlayerPrefs.HasKey("tv-2"));
	}

	[Fact]
	public void CyclingWrapsBothWays()
	{
		Start();
		// Three forward cycles return to the first wall texture; CallPreviousItem then
		// CallNextItem check the wrap in the other direction too.
		Do("send GameManagers EnterArangment", "wait 1.1", "send wall CicleItems", "send wall CicleItems", "send wall CicleItems");
		Assert.Equal(("White Wall", "wall-1"), (Title, Get<InstantiateItems>("wall")._material.mainTexture.name));
		Do("send GameManagers CallPreviousItem");
		Assert.Equal("Flower Wall", Title);
		Do("send GameManagers CallNextItem");
		Assert.Equal("White Wall", Title);
	}

	[Fact]
	public void NoXpPastTheLastLevel()
	{
		// Needing 30 xp at level 3, adding 30 reaches level 4 with a 150-coin reward; level 4 is
		// treated as last, so later xp leaves the level, saved xp at 0 and coins at 150.
		Start(("level", 3), ("xpToLevelUp", 30f));
		Do("send GameManagers addXp 30");
		Assert.Equal((4, "150"), (Managers.Level.level, Text("GameManagers.levelUpCoins")));
		Do("send GameManagers addXp 100");
		Assert.Equal((4, 0f, 150), (Managers.Level.level, PlayerPrefs.GetFloat("xp"), Coins));
	}

	[Fact]
	public void ClosingTheSplashRemovesTheItemsOfEveryLevelUpSinceTheLastClose()
	{
		Start();
		// Level 3 is reached with the splash never closed in between, so one close must clear the
		// items of every level-up.
		Do("send GameManagers IncEatValue 15", "wait 1.5");
		Assert.Equal(3, Managers.Level.level);
		Do("send GameManagers ExitLevelUpSplash");
		Assert.Empty(Obj("GameManagers.ItemsGroupe").transform);
	}

	[Fact]
	public void FridgeSaveAndLoadFormat()
	{
		// "_items" stores ID*count* pairs; after loading and FillEmptySlots the drink is saved
		// with count 1, an unused fridge slot hides its mesh and shows "0", and MoveFoodRight
		// packs both foods into the first two slots.
		Start(("_items", "food-fruits-1*0*food-drinks-1*2*"));
		Assert.Equal(1, Managers.Inventory.GetItemCount("food-fruits-1"));
		Do("send GameManagers FillEmptySlots");
		Assert.Equal("food-fruits-1*0*food-drinks-1*1*", PlayerPrefs.GetString("_items"));
		Assert.False(Get<MeshRenderer>("fridge3").enabled);
		Assert.Equal("0", Text("fridge3-count"));
		Do("send GameManagers MoveFoodRight");
		Assert.Equal(("food-fruits-1", "food-drinks-1"), (Texture("fridge1"), Texture("fridge2")));
	}

	[Fact]
	public void EveryShownSlotAndRowLabelBelongsToTheShownCategory()
	{
		Start();
		// Seven steps each way visit the categories and come back; the label becomes the ID
		// prefix, e.g. "Two Words" gives "food-two-words-".
		foreach (string step in Enumerable.Repeat("NextShelf", 7).Concat(Enumerable.Repeat("PreviousShelf", 7)))
		{
			Do("send GameManagers " + step);
			string type = Text("GameManagers.FoodTypeDisplay").ToLower().Replace(' ', '-');
			foreach (int row in new[] { 1, 2, 3 })
			{
				// Only enabled slots count; each row needs at least one, all from the category,
				// and its price and "+N%" labels must match one of them.
				Food[] shown = Enumerable.Range(1, 3).Select(i => "shelf" + row + "-" + i).Where(s => Get<MeshRenderer>(s).enabled).Select(s => Get<BuyFood>(s).food).ToArray();
				Assert.NotEmpty(shown);
				Assert.All(shown, f => Assert.StartsWith("food-" + type + "-", f.ID));
				Assert.Contains(shown, f => Text("GameManagers.shelf" + row + "Price") == f.Price.ToString() && Text("GameManagers.shelf" + row + "Restors") == "+" + f.Restors + "%");
			}
		}
	}

	[Fact]
	public void PotionsUseTheirOwnLayout()
	{
		Start(("coins", 500));
		FoodShelfManager shelves = Managers.FoodShelf;
		// The potion layout hides the first price label, the third restore label and the third
		// slots of rows 2 and 3, and fixes the energy potion's position.
		Do("send GameManagers PreviousShelf");
		Assert.Equal(("Potions", "Potions"), (Text("GameManagers.FoodTypeDisplay"), shelves.Background.GetComponent<Renderer>().material.name));
		Assert.False(shelves.ShelfPrice1.activeSelf || shelves.ShelfRestor3.activeSelf);
		Assert.False(Get<MeshRenderer>("shelf2-3").enabled || Get<MeshRenderer>("shelf3-3").enabled);
		Assert.Equal(new Vector3(-10.01f, 3.97f, -6.72f), shelves.EnergyPotion.transform.position);
		Do("tap shelf1-3");
		Assert.Equal(500, Coins);
		Assert.False(PlayerPrefs.HasKey("_items"));
		Do("send GameManagers NextShelf");
		Assert.Equal(("Desserts", "BackStandard"), (Text("GameManagers.FoodTypeDisplay"), shelves.Background.GetComponent<Renderer>().material.name));
		Assert.True(shelves.ShelfPrice1.activeSelf);
	}

	[Fact]
	public void SoapStopsAtEightyFoamSpheres()
	{
		Start();
		Do("press Soap");
		// Ninety drags go past the cap, so the sphere count proves the limit holds at 80.
		for (int i = 0; i < 90; i++) Do("drag -9 3 soap-collider");
		Assert.Equal(80, GameObject.FindGameObjectsWithTag("sope-sphere").Length);
	}

	[Fact]
	public void RewardPollSkippedWhileArranging()
	{
		Start();
		// No reward poll is printed while arranging; once arranging ends, the next poll reaches
		// the Android call.
		Do("send GameManagers EnterArangment", "wait 15");
		Assert.False(Printed("ImaLiVideoReward"));
		Do("send GameManagers ArrangementMode false", "wait 15");
		Assert.True(Printed("android: ImaLiVideoReward()"));
	}

	[Fact]
	public void StoreUnpaidAnswerGrantsNothing()
	{
		Start(("coins", 10));
		// Every product request is answered unpaid: the last five asked IDs follow the call order,
		// and coins, No_ads and "no_ads" stay unchanged.
		Do("send Ads Buy1000", "send Ads Buy2000", "send Ads Buy4000", "send Ads Buy5000", "send Ads No_Ads");
		Assert.Equal(new[] { "art_1", "art_2", "art_3", "art_4", "art_5" }, StandInStore.Current.Asked.TakeLast(5));
		Assert.True(Printed("OnPurchaseFailed: FAIL. Product: 'talking_003_id_noads', PurchaseFailureReason: PaymentDeclined"));
		Assert.Equal((10, 0, false), (Coins, adsUnity.No_ads, PlayerPrefs.HasKey("no_ads")));
	}

	[Fact]
	public void NotificationPickedAmongSeveralDelays()
	{
		Start();
		// Of 10, 7200 and 600 seconds only the 600-second bored message is sent, with either bored
		// text allowed; a lone 5-second request sends nothing, while 20 seconds does.
		Do("send GameManagers QueueNotification 10 hungry", "send GameManagers QueueNotification 7200 hungry",
			"send GameManagers QueueNotification 600 bored", "send GameManagers SendQueuedNotification");
		Assert.True(Printed("android: SandNotification(600-Come and play with me!)") || Printed("android: SandNotification(600-I miss you!)"));
		ClearOutput();
		Do("send GameManagers QueueNotification 5 hungry", "send GameManagers SendQueuedNotification");
		Assert.False(Printed("SandNotification"));
		Do("send GameManagers QueueNotification 20 bored", "send GameManagers SendQueuedNotification");
		Assert.True(Printed("android: SandNotification(20-"));
	}

	[Fact]
	public void TimeAwayClampedTo0And100()
	{
		// Save times of 0 and int.MaxValue give opposite extremes of time away; play and eat start
		// at 50 and must end clamped at 0 and 100.
		Start(("playValue", 50f), ("eatValue", 50f), ("firstLaunch", 1), ("timeOnSave", 0));
		Do("wait 0.2");
		Assert.Equal((0f, 0f), (Managers.Player.play.value, Managers.Player.eat.value));
		Restart(() => PlayerPrefs.SetInt("timeOnSave", int.MaxValue));
		Do("wait 0.2");
		Assert.Equal((100f, 100f), (Managers.Player.play.value, Managers.Player.eat.value));
	}
}
