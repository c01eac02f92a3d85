// The room scene, build index 0, built in code as the scene file would build it: its objects, their
// scripts and the values the scene sets. Missing art is a blank placeholder named "<object>.<field>".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build makes the room for the launch and, registered by Host as scene 0, again on each load of
/// level 0.
/// </summary>
public static class RoomScene
{
	public static void Build()
	{
		// Every object that Make creates is recorded here, and only those: FillBlanks and the
		// final activation work from this list.
		var scene = new List<GameObject>();
		GameObject Make(string name, params Type[] scripts)
		{
			var go = new GameObject(name);
			// Objects stay inactive while they are wired; the final SetActive(true) wakes their
			// scripts only after every field is set.
			go.SetActive(false);
			foreach (Type t in scripts) go.AddComponent(t);
			scene.Add(go);
			return go;
		}
		T Get<T>(GameObject go) => go.GetComponent<T>();

		// Ads first: adsUnity.Awake reads "no_ads" before RoomManager.OnEnable asks for the banner.
		GameObject ads = Make("Ads", typeof(adsUnity), typeof(Purchaser));
		GameObject managers = Make("GameManagers", typeof(Managers), typeof(PlayManager), typeof(EatManager), typeof(Ui), typeof(Loading),
			typeof(MicControlC), typeof(UISoundPlayer), typeof(BuyCoins), typeof(GameMiniMAnager), typeof(minigameList), typeof(test),
			typeof(sakrijvidi), typeof(closewarderobeandarangmant), typeof(LightsManager));
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";

		PlayManager play = Get<PlayManager>(managers);
		play.incValue = 10; play.incSpeed = 0.1f; play.decSpeed = 60;
		EatManager eat = Get<EatManager>(managers);
		eat.incSpeed = 0.1f; eat.decSpeed = 60;
		Get<adsUnity>(ads).GeneralTime = 200;

		// The store: three shelves of three slots, potions at index 6.
		FoodShelfManager shelves = Get<FoodShelfManager>(managers);
		shelves.foodTypes = new[] { "desserts", "drinks", "fast-food", "fruits", "meals", "vegetables", "potions" };
		// Each slot, shelfR-N, gets a renderer, whose enabled flag BuyFood checks before selling,
		// and a BuyFood.
		GameObject[] Shelf(int row) => Enumerable.Range(1, 3).Select(i => Make("shelf" + row + "-" + i, typeof(MeshRenderer), typeof(BuyFood))).ToArray();
		shelves.foodShelf1 = Shelf(1); shelves.foodShelf2 = Shelf(2); shelves.foodShelf3 = Shelf(3);
		// Row by row: indices 0-2 are shelf 1, 3-5 shelf 2 and 6-8 shelf 3.
		shelves.foodContainers = shelves.foodShelf1.Concat(shelves.foodShelf2).Concat(shelves.foodShelf3).ToArray();
		shelves.foodInCart = new List<GameObject>();
		shelves.Background = Make("Background", typeof(MeshRenderer));

		// The fridge: three slots, each with its count.
		InventoryManager inventory = Get<InventoryManager>(managers);
		inventory.foodContainers = Enumerable.Range(1, 3).Select(i => new FoodContainer
		{
			container = Make("fridge" + i, typeof(MeshRenderer)),
			count = Get<Text>(Make("fridge" + i + "-count", typeof(Text))),
		}).ToList();
		inventory.foodContainers.ForEach(f => Get<MeshRenderer>(f.container).enabled = false);
		// The named pairs are the same objects as the list entries, so a change made through
		// either is seen by both.
		inventory.PrvaSlika = inventory.foodContainers[0].container; inventory.PrviText = inventory.foodContainers[0].count;
		inventory.DrugaSlika = inventory.foodContainers[1].container; inventory.DrugiText = inventory.foodContainers[1].count;
		inventory.TrecaSlika = inventory.foodContainers[2].container; inventory.TreciText = inventory.foodContainers[2].count;

		// Furniture: a prefab container and a texture-only one.
		GameObject tv = Make("tv", typeof(InstantiateItems));
		tv.tag = "item-container";
		Get<InstantiateItems>(tv).JSONLevel0 = "living-room"; Get<InstantiateItems>(tv).JSONLevel1 = "tv";
		GameObject wall = Make("wall", typeof(MeshRenderer), typeof(InstantiateItems));
		wall.tag = "item-container";
		InstantiateItems wallItems = Get<InstantiateItems>(wall);
		// _material is the wall renderer's own material, which the Renderer keeps as one instance,
		// so whatever the script sets on it shows on the wall.
		wallItems.JSONLevel0 = "living-room"; wallItems.JSONLevel1 = "wall"; wallItems._setMaterialOnly = true;
		wallItems._material = Get<MeshRenderer>(wall).material;

		// The character.
		GameObject character = Make("Character", typeof(Animator), typeof(MeshRenderer), typeof(CharacterSoundPlayer), typeof(PandaSmrdi),
			typeof(Stroksi), typeof(RotateEyes), typeof(GymWorkOut), typeof(NovoGrebanje), typeof(StrokaTekstura));
		Animator animator = Get<Animator>(character);
		// Playing the animator's "panda" state calls PlayHii's OnStateEnter, with the character as
		// tmp.
		animator.AddBehaviour("panda", new PlayHii { tmp = character });
		Get<StrokaTekstura>(character).Stroka = Get<MeshRenderer>(Make("Stroka", typeof(MeshRenderer))).material;
		// The character's AudioSource is the one its RequireComponent asks for; it is not in the
		// Make list.
		Get<CharacterSoundPlayer>(character).MusicLive = Get<AudioSource>(character);
		Get<Stroksi>(character).DecSpeed = 60;
		// One Animator is shared by PandaSmrdi, PlayerManager and ArrangementManager, so a state
		// or parameter set by one is seen by all.
		Get<PandaSmrdi>(character)._anim = animator;
		Get<PlayerManager>(managers).anim = animator;
		ArrangementManager arrangement = Get<ArrangementManager>(managers);
		arrangement.Anim = animator;
		RoomManager room = Get<RoomManager>(managers);
		room.Character = character;
		room.CharacterLivingRoomPostion = new Vector3(-9.5f, 2.6f, -7f);
		room.CharacterLivingRoomRotation = new Vector3(0, 180, 0);
		room.PausePosition = new Vector3(-9.5f, -20f, -7f);
		room.SettingsPanel = Make("SettingsPanel");

		// The bath.
		GameObject foam = Engine.Prefab("sope-sphere");
		// Clones copy the tag and each component's field values, so what is set on the prefab
		// holds for every copy.
		foam.tag = "sope-sphere";
		foam.AddComponent<Rigidbody>(); foam.AddComponent<Collider>(); foam.AddComponent<fade>();
		GameObject soapObject = Make("Soap", typeof(AudioSource), typeof(Collider), typeof(Soap));
		soapObject.transform.position = new Vector3(-8f, 3f, -6.7f);
		Soap soap = Get<Soap>(soapObject);
		soap.soapCollider = Make("soap-collider", typeof(Collider));
		soap.soapSphere = foam;
		GameObject shower = Make("Shower", typeof(AudioSource), typeof(ParticleSystem), typeof(ShowerController));
		shower.transform.position = new Vector3(-8.5f, 4f, -6.7f);
		Get<ShowerController>(shower).soap = soap;
		Get<ShowerController>(shower).emit = Get<ParticleSystem>(shower);
		Make("BubbleDestroyer", typeof(Collider), typeof(BubbleDestroyer));
		Make("ParticleCollider", typeof(Collider), typeof(ParticleCollider));

		Make("MiniGames", typeof(MiniGames));
		GameObject ksilofonObject = Make("Ksilofon", typeof(ksilofon));
		Xylophone xylophone = Get<Xylophone>(Make("Xylophone", typeof(Xylophone)));
		xylophone.KsilofonObject = ksilofonObject;
		Make("Guitar", typeof(PlayGuitar));
		Make("Stolica", typeof(Stolica));
		Get<MicrophoneRepeat>(Make("MicrophoneRepeat", typeof(MicrophoneRepeat))).power = 2;
		PrikazijLocCenu prices = Get<PrikazijLocCenu>(Make("Prices", typeof(PrikazijLocCenu)));
		GameObject[] priceTexts = Enumerable.Range(1, 5).Select(i => Make("price" + i, typeof(Text))).ToArray();
		(prices.text1, prices.text2, prices.text3, prices.text4, prices.text5) = (priceTexts[0], priceTexts[1], priceTexts[2], priceTexts[3], priceTexts[4]);

		GameObject uiItem = Engine.Prefab("UIItem");
		new GameObject("Text").AddComponent<Text>().transform.SetParent(uiItem.transform, false);
		new GameObject("Image").AddComponent<Image>().transform.SetParent(uiItem.transform, false);
		Get<LevelManager>(managers).UIItem = uiItem;

		Make("ZZZ").tag = "ZZZ";
		Make("destroyz", typeof(destroyz));
		Make("Moving", typeof(Rigidbody), typeof(Moving));
		Make("DemoScript", typeof(DemoScript));
		Make("Vrti", typeof(Vrti));
		Make("Animm", typeof(Animm));
		Make("Play", typeof(Play));
		Make("touchFoot", typeof(touchFoot));
		Make("foottouchl", typeof(foottouchl));

		// Blanks made by FillBlanks are not added to the list, so they are neither filled
		// themselves nor activated below.
		foreach (GameObject go in scene.ToList()) FillBlanks(go);
		Toggle sound = Get<MicControlC>(managers).isSoundOn;
		// This has to follow FillBlanks, which gives MicControlC a Toggle when none is set; each
		// flip of it then calls ToogleSound.
		sound.onValueChanged = on => Get<MicControlC>(managers).ToogleSound();

		// What the scene keeps hidden until a script shows it.
		var hidden = new[] { room.SettingsPanel, ksilofonObject, soap.soapCollider };
		// None of these four is set in Build, so FillBlanks made them outside the list, where the
		// activation loop never reaches them; they are hidden here directly.
		Get<LevelManager>(managers).levelUpCanvas.SetActive(false);
		xylophone.KsilBack.SetActive(false);
		room.livingRoomArrangementCanvas.SetActive(false);
		arrangement.exitArrangementButton.SetActive(false);
		// Activation follows creation order, Ads before GameManagers, as the Ads comment requires;
		// each object's scripts get Awake and OnEnable at that point.
		foreach (GameObject go in scene.Where(g => !hidden.Contains(g))) go.SetActive(true);
	}

	// Every engine reference that the scene leaves unset gets a blank one.
	static void FillBlanks(GameObject go)
	{
		// Every field of each live component is checked, private ones included.
		foreach (Component c in Engine.Components(go))
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// The inspector's rule: public or [SerializeField], and not [HideInInspector].
				bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(HideInInspector));
				Type t = f.FieldType;
				// Only unset engine-type fields are filled; script types and fields set in Build
				// are kept. For example, an unset Text field named label on GameManagers becomes a
				// new object GameManagers.label carrying a Text.
				if (!serialized || f.GetValue(c) != null || t.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(t))
					continue;
				string name = go.name + "." + f.Name;
				// GameObject and Transform fields get a bare object, other component types a new
				// object holding that component, and assets such as Material a new instance, even
				// through a non-public constructor.
				object blank = t == typeof(GameObject) ? new GameObject(name)
					: t == typeof(Transform) ? new GameObject(name).transform
					: typeof(Component).IsAssignableFrom(t) ? new GameObject(name).AddComponent(t)
					: Activator.CreateInstance(t, true);
				// A component or GameObject already takes its name from its object; only an asset
				// needs the name set.
				if (blank is UnityEngine.Object o && !(blank is Component) && !(blank is GameObject)) o.name = name;
				f.SetValue(c, blank);
			}
	}
}
