// The scenes, built in code as the engine's scene files would be: the object names the scripts
// look up and plausible inspector data.
using System;
using System.Linq;
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>The package name, as the player settings give it and Purchaser checks it.</summary>
	public const string PackageName = "com.example.lilkraken";

	// Mission targets by type: gold, secret, monster, noMonster, jump, box, plane, tnt, nitro.
	static readonly int[] Targets = { 100, 1, 5, 2, 10, 5, 3, 3, 20 };

	public static void Register()
	{
		Application.identifier = PackageName;
		Host.AddScene("loading", Loading);
		Host.AddScene("menu", Menu);
		for (int level = 1; level <= 16; level++) Host.AddScene("level_" + level, Level);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>Adds T, sets its inspector data, then gives each engine-object field left empty a
	/// named child holding that part (arrays of count).</summary>
	static T Add<T>(GameObject g, Action<T> set = null, int count = 3) where T : Component
	{
		T c = g.AddComponent<T>();
		set?.Invoke(c);
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.GetValue(c) != null || !typeof(UnityEngine.Object).IsAssignableFrom(e) || e.Namespace?.StartsWith("UnityEngine") != true) continue;
			if (!f.FieldType.IsArray) { f.SetValue(c, Part(e, f.Name, g)); continue; }
			Array parts = Array.CreateInstance(e, count);
			for (int i = 0; i < count; i++) parts.SetValue(Part(e, f.Name + "_" + i, g), i);
			f.SetValue(c, parts);
		}
		return c;
	}

	static object Part(Type t, string name, GameObject owner)
	{
		if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
		{
			var asset = (UnityEngine.Object)Activator.CreateInstance(t);
			asset.name = name;
			return asset;
		}
		GameObject child = Make(name, owner);
		if (t == typeof(GameObject)) { child.AddComponent<Animator>(); return child; }
		if (typeof(Transform).IsAssignableFrom(t)) return child.transform;
		return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(child, null);
	}

	static void Loading()
	{
		Add<GameSettingsScript>(Make("GameSettings"), s => s.levelUpRef = new[] { 2, 4, 10, 20, 50 });
		Add<AdsManagerScript>(Make("AdsManager"));
		Add<MissionsDataScript>(Make("MissionsData"), data =>
		{
			for (int level = 1; level <= 16; level++)
			{
				var missions = new[] { level - 1, level + 2, level + 5 }.Select(i => (MissionsDataScript.missions)(i % 9)).ToArray();
				typeof(MissionsDataScript).GetField("level_" + level).SetValue(data, missions);
				typeof(MissionsDataScript).GetField("value_" + level).SetValue(data, missions.Select(m => Targets[(int)m]).ToArray());
			}
		});
		Add<GooglePlayGamesScript>(Make("GooglePlayGames"));
		Add<LoadingScreenScript>(Make("LoadingScreen"), l => l.name_scene = "menu");
	}

	/// <summary>Wood, iron and gold limits in seconds, three per level.</summary>
	static void MedalReference()
	{
		GameObject g = Make("MedalReference");
		Add<MedalReferenceScript>(g, m => m.timers = Enumerable.Range(1, 16).SelectMany(l => new[] { 90 + 2 * l, 60 + 2 * l, 40 + 2 * l }).ToArray());
		Add<ChallengeReferenceScript>(g, c => c.timers = Enumerable.Range(1, 16).SelectMany(l => new[] { 80 + 2 * l, 50 + 2 * l, 30 + 2 * l }).ToArray());
	}

	static void Menu()
	{
		MedalReference();
		MenuManagerScript menu = Add<MenuManagerScript>(Make("MenuManager"));
		menu.onglets = Enumerable.Range(0, 5).Select(i => Add<ButtonMenuScript>(Make("onglet_" + i, menu.gameObject))).ToArray();

		PanelRateScript rate = Add<PanelRateScript>(Make("PanelRate"));
		rate.mainGO.SetActive(false);

		GameObject map = Make("map");
		var info = new GameObject[16];
		var icons = new Image[16];
		var buttons = new Button[16];
		for (int level = 1; level <= 16; level++)
		{
			GameObject button = Make("button_level_" + level, map);
			icons[level - 1] = button.AddComponent<Image>();
			buttons[level - 1] = button.AddComponent<Button>();
			buttons[level - 1].enabled = false;
			Make("unlock", button).AddComponent<Animator>().enabled = false;
			info[level - 1] = Make("info_" + level, button, false);
			info[level - 1].AddComponent<Animator>();
			int n = level;
			WorldMenuLevelScript world = Add<WorldMenuLevelScript>(button, w => w.level = n);
			GameObject medal = Make("medal_" + level, button);
			medal.AddComponent<Image>();
			Add<MedalMenuScript>(medal, m => { m.worldMenu = world; m.colors = new[] { Color.grey, Color.white }; });
		}
		GameObject[] bosses = Enumerable.Range(1, 4).Select(i => Make("boss_" + i, map)).ToArray();
		LevelUnlockManagerScript unlock = Add<LevelUnlockManagerScript>(Make("LevelUnlockManager"), u =>
		{
			u.infoLevel = info; u.iconLevel = icons; u.buttonLevel = buttons; u.infoAnim = new Animator[0]; u.infoBoss = bosses;
			u.bossMM = new[] { 1, 6, 3, 15, 6, 27, 9, 39 };
			u.menuManager = menu; u.panelRate = rate;
		}, 15);
		Add<UnlockLevelScript>(Make("UnlockLevel"), u => { u.redColor = Color.red; u.unlockManager = unlock; u.menuManager = menu; }).mainGO.SetActive(false);

		GameObject shop = Make("shop");
		menu.panelShop = Add<PanelShopScript>(Make("PanelShop", shop), p => p.menuManager = menu);
		menu.panelShop.promoGO.SetActive(false);
		menu.panelShop.promoOnglet.SetActive(false);
		menu.shopCardsScript = Add<ShopCardsScript>(Make("ShopCards", shop),
			s => s.cardsScript = Enumerable.Range(0, 3).Select(i => Add<OneCardScript>(Make("OneCard_" + i, shop))).ToArray());
		menu.shopCardsScript.notifShop.SetActive(false);
		menu.shopCardsScript.notifChallenge.SetActive(false);
		menu.localizePrice = Enum.GetValues<LocalizePriceScript.id>().Select(id =>
		{
			GameObject price = Make("LocalizePrice_" + id, shop);
			price.AddComponent<Text>();
			return Add<LocalizePriceScript>(price, l => l.currID = id);
		}).ToArray();
		GameObject purchaser = Make("Purchaser", shop);
		purchaser.AddComponent<DaldadorSendInfoScript>();
		Add<Purchaser>(purchaser);

		menu.panelChallenge = Add<PanelChallengeScript>(Make("PanelChallenge"), p =>
		{
			p.goldRewards = new[] { 100, 300, 1000 }; p.cardsRewards = new[] { 1, 3, 5 }; p.boostRewards = new[] { 1, 2, 3 };
			p.notifChallenge = menu.shopCardsScript.notifChallenge;
		});
		menu.panelChallenge.loading.SetActive(false);
		foreach (GameObject mark in menu.panelChallenge.allValid) mark.SetActive(false);
		NotificationScript notification = Add<NotificationScript>(Make("Notification"));
		Add<LifeSettingsScript>(Make("LifeSettings"), l => l.notificationsScript = notification).goTime.SetActive(false);
		Add<NotificationMenuScript>(Make("NotificationMenu")).notifCard.SetActive(false);
		foreach (LevelTextBonusScript.bonus bonus in Enum.GetValues<LevelTextBonusScript.bonus>())
		{
			GameObject text = Make("LevelTextBonus_" + bonus);
			text.AddComponent<Text>();
			Add<LevelTextBonusScript>(text, l => l.currBonus = bonus);
		}
		Add<SettingsScript>(Make("Panel_settings"));
		Add<PanelBoostScript>(Make("PanelBoost"));
		Add<PanelManagerScript>(Make("PanelManager"));
		Add<LoopSpriteScript>(Make("LoopSprite"), l => l.allSprite = new[] { "01", "02", "03" }.Select(Resources.Load<Sprite>).ToArray());
		Add<OSHiderScript>(Make("OSHider"));
	}

	static void Level()
	{
		MedalReference();
		// LevelData first: the others' Awake reads the level it sets in its own.
		GameObject end = Make("PanelEnd", null, false);
		PanelEndScript panelEnd = Add<PanelEndScript>(end);
		panelEnd.newRecordText.SetActive(false);
		panelEnd.imageEmerald.color = Color.clear;
		GameObject levelData = Make("LevelData");
		Add<LevelDataScript>(levelData, l => l.panelEnd = end);
		GameObject player = Make("Voulpy");
		player.tag = "Player";
		player.AddComponent<CharacterController>().isGrounded = true;
		Add<PlayerController>(player);
		Add<NitroScript>(player).canvasSlider.SetActive(false);

		Add<MissionsLevelScript>(Make("Missions"));
		Add<BonusSettingsScript>(Make("BonusSettings"), b =>
		{
			b.durationFly = new[] { 3f, 3.5f, 4f, 4.5f, 5f };
			b.durationTNT = new[] { 2f, 2.5f, 3f, 3.5f, 4f };
			b.durationNitro = new[] { 3f, 3.5f, 4f, 4.5f, 5f };
		});
		Add<ActivateBonusScript>(Make("ActivateBonus", Make("BonusNitro")));
		GameObject respawns = Make("AllRespawn");
		for (int i = 0; i < 3; i++) Make("respawn_" + i, respawns).AddComponent<MeshRenderer>().transform.position = new Vector3(40 * i + 10, 0, 0);
		Make("Canvas_controller");
		GameObject sounds = Make("SoundsManager");
		sounds.AddComponent<AudioSource>();
		Add<SoundsScript>(sounds, null, 12);
		Make("Music").AddComponent<AudioSource>().Play();
		Make("victory_sound").AddComponent<AudioSource>();

		PanelGemsScript gems = Add<PanelGemsScript>(Make("PanelGems"));
		gems.mainGO.SetActive(false);
		PanelPauseScript pause = Add<PanelPauseScript>(Make("PanelPause"));
		pause.mainGO.SetActive(false);
		GameObject panelRez = Make("PanelRez");
		Add<PanelRezScript>(panelRez, p => { p.panelGems = gems; p.panelPause = pause; p.meshRenderer = new MeshRenderer[0]; p.allRespawn = new Transform[0]; });
		PanelNoLifeScript noLife = Add<PanelNoLifeScript>(Make("PanelNoLife"), p => { p.panelGems = gems; p.colorRed = Color.red; });
		noLife.mainGO.SetActive(false);
		noLife.loadingGO.SetActive(false);
		Add<PanelManagerScript>(Make("PanelManager"));
		NitroRewardScript reward = Add<NitroRewardScript>(Make("NitroReward", null, false), r => r.animNitro = new Animator[0], 5);
		foreach (GameObject item in reward.allNitroGold) item.SetActive(false);

		CharacterController controller = player.GetComponent<CharacterController>();
		Add<MagnetScript>(Make("Magnet"), m => { m.player = controller; m.speed = 5; }).transform.position = new Vector3(30, 10, 0);
		Add<MagnetWallScript>(Make("MagnetWall"), m => { m.player = controller; m.speed = 5; }).transform.position = new Vector3(60, 10, 0);
		Add<OnTriggerChildScript>(Make("Finish"), t => { t.parentGo = levelData; t.nameFonction = "EndLevel"; });
		Add<OnTriggerChildScript>(Make("DeathZone"), t => { t.parentGo = panelRez; t.nameFonction = "Show"; });
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}
}
