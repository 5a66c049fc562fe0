// The menu: progress kept from run to run, medals and stars counted, the map and its unlocking, the
// tabs, the rate prompt, the loading screen and the small decorations.
using System;
using System.IO;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static void Menu()
	{
		PlayerPrefs.SetInt("tutoFinish", 1);
		Play.Load("menu");
	}

	static void SetAll(int value, params string[] keys)
	{
		foreach (string key in keys) PlayerPrefs.SetInt(key, value);
	}

	[Fact]
	public void ProgressIsKeptAndLabelsFollowChanges()
	{
		Play.Start();
		Play.Settings.MyGold = 250;
		Play.Settings.MyLevelTNT = 2;
		Host.Frame();
		Play.Start(keepProgress: true);
		Assert.Equal(250, Play.Settings.MyGold);
		Menu();
		Text label = Play.Find<Text>("LevelTextBonus_tnt");
		Assert.Equal("LEVEL 2", label.text);
		Play.Settings.MyLevelTNT = 3;
		Assert.Equal("LEVEL 3", label.text);

		// The badge counts the cards that hold enough for their next level (2 at level 1).
		NotificationMenuScript badge = Play.Find<NotificationMenuScript>("NotificationMenu");
		Assert.False(badge.notifCard.activeSelf);
		Play.Settings.MySeagull = 2;
		Assert.True(badge.notifCard.activeSelf);
		Assert.Equal("1", badge.upgradeCards.text);
		Play.Settings.MyNitro = 2;
		Assert.Equal("2", badge.upgradeCards.text);
		Play.Settings.MyLevelNitro = 5;
		Play.Settings.MyNitro = 200;
		Assert.Equal("1", badge.upgradeCards.text);
		Play.Settings.MySeagull = 1;
		Assert.False(badge.notifCard.activeSelf);
	}

	[Fact]
	public void BackInTheMenuGoldMedalsAndStarsAreCountedAgain()
	{
		Play.Start();
		PlayerPrefs.SetFloat("best_record1", 42);
		PlayerPrefs.SetFloat("best_record2", 45);
		PlayerPrefs.SetFloat("best_record16", 30);
		SetAll(1, "level_1_0", "level_16_2");
		Menu();
		Assert.Equal(2, Play.Settings.MyMedalGold);
		Assert.Equal(2, Play.Settings.MyStars);
		Assert.DoesNotContain("stars_3", PlayGamesPlatform.Instance.UnlockedAchievements);

		SetAll(1, "level_3_1");
		Play.Load("menu");
		Assert.Equal(2, Play.Settings.MyMedalGold);
		Assert.Equal(3, Play.Settings.MyStars);
		Assert.Contains("stars_3", PlayGamesPlatform.Instance.UnlockedAchievements);
	}

	[Fact]
	public void MapShowsTitlesAndTheMedalOfTheBestTime()
	{
		Play.Start();
		PlayerPrefs.SetFloat("best_record1", 42);
		PlayerPrefs.SetFloat("best_record2", 64);
		PlayerPrefs.SetFloat("best_record3", 67);
		Menu();
		Assert.Equal("LEVEL 7", Play.Find<WorldMenuLevelScript>("button_level_7").title.text);
		Assert.Equal("icon_gold", Play.Find<Image>("medal_1").sprite.name);
		Assert.Equal("medaille fer", Play.Find<Image>("medal_2").sprite.name);
		Assert.Equal("medaille bois", Play.Find<Image>("medal_3").sprite.name);
		Assert.Null(Play.Find<Image>("medal_4").sprite);
	}

	[Fact]
	public void MapUnlocksThePendingLevel()
	{
		Play.Start();
		SetAll(1, "newunlock_level_2");
		Menu();
		LevelUnlockManagerScript map = Play.Find<LevelUnlockManagerScript>("LevelUnlockManager");
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_level_2"));
		Host.Wait(0.6f);
		Assert.True(map.buttonLevel[1].enabled);
		Assert.True(map.infoLevel[1].activeSelf);
		Assert.Equal("infoLevelSpawn", map.infoAnim[1].state);
		Assert.False(map.buttonLevel[2].enabled);
		Assert.True(map.buttonsUnlock[0].activeSelf);
		Assert.False(map.buttonsUnlock[1].activeSelf);
	}

	[Fact]
	public void BossLevelWaitsForItsMedalsAndStarsOrAForcedUnlock()
	{
		Play.Start();
		SetAll(1, "unlock_level_2", "unlock_level_3", "newunlock_level_4", "level_1_0", "level_1_1", "level_1_2", "level_2_0", "level_2_1");
		PlayerPrefs.SetFloat("best_record1", 40);
		Menu();
		Assert.Equal(0, PlayerPrefs.GetInt("unlock_level_4"));
		SetAll(1, "level_2_2");
		PlayerPrefs.SetFloat("best_record1", 50);
		Play.Load("menu");
		Assert.Equal(0, PlayerPrefs.GetInt("unlock_level_4"));

		PlayerPrefs.SetFloat("best_record1", 40);
		Play.Load("menu");
		LevelUnlockManagerScript map = Play.Find<LevelUnlockManagerScript>("LevelUnlockManager");
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_level_4"));
		Assert.Equal(3 * -578f, Play.Find<MenuManagerScript>("MenuManager").contentScroll.localPosition.x);
		Host.Wait(0.6f);
		Assert.True(map.buttonLevel[3].enabled);
		Assert.True(map.buttonLevel[3].transform.Find("unlock").GetComponent<Animator>().enabled);
		Assert.True(map.buttonsUnlock[2].activeSelf);

		map.ForceUnlock(8);
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_level_8"));
		Host.Wait(0.6f);
		Assert.True(map.buttonLevel[7].enabled);
		Assert.True(map.buttonsUnlock[3].activeSelf);
		Assert.False(map.buttonsUnlock[2].activeSelf);
	}

	[Fact]
	public void UnlockingWithGemsTakesThemOrOpensTheGemShop()
	{
		Play.Start();
		Menu();
		UnlockLevelScript panel = Play.Find<UnlockLevelScript>("UnlockLevel");
		MenuManagerScript menu = Play.Find<MenuManagerScript>("MenuManager");
		panel.Show(2);
		Assert.Equal("12", panel.textPrice.text);
		Assert.Equal(Color.red, panel.textPrice.color);
		panel.Buy();
		Assert.Equal(0, PlayerPrefs.GetInt("unlock_level_2"));
		Assert.Equal(10, Play.Settings.MyDiamond);
		Assert.False(panel.mainGO.activeSelf);
		Assert.True(menu.onglets[0].highlight.activeSelf);
		Assert.Equal("shopPos", menu.mainAnim.state);
		Assert.Equal(577f, menu.contentShop.localPosition.y);

		Play.Settings.MyDiamond = 30;
		panel.Show(2);
		Assert.Equal(Color.white, panel.textPrice.color);
		panel.Buy();
		Assert.Equal(18, Play.Settings.MyDiamond);
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_level_2"));
		Assert.False(panel.mainGO.activeSelf);

		panel.Show(4);
		Assert.Equal("24", panel.textPrice.text);
		Assert.Equal(Color.red, panel.textPrice.color);
	}

	[Fact]
	public void RewardedVideoUnlocksTheLevelOnceAdsAreLoaded()
	{
		Play.Start();
		Menu();
		UnlockLevelScript panel = Play.Find<UnlockLevelScript>("UnlockLevel");
		panel.Show(2);
		Assert.False(panel.unlockGO.activeSelf);
		panel.LaunchVideo();
		Assert.Equal(0, PlayerPrefs.GetInt("unlock_level_2"));

		PlayerPrefs.Save();
		Play.Start(keepProgress: true);
		panel = Play.Find<UnlockLevelScript>("UnlockLevel");
		panel.Show(2);
		Assert.True(panel.unlockGO.activeSelf);
		panel.LaunchVideo();
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_level_2"));
		Assert.False(panel.mainGO.activeSelf);
		Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
	}

	[Fact]
	public void TabsHighlightOneAndMoveTheMenuToIt()
	{
		Play.Start();
		Menu();
		MenuManagerScript menu = Play.Find<MenuManagerScript>("MenuManager");
		Assert.Equal("mapPos", menu.mainAnim.state);
		Action[] tabs = { menu.GoShop, menu.GoUpgrade, menu.GoMap, menu.GoChallenge, menu.GoSettings };
		string[] states = { "shopPos", "upgradePos", "mapPos", "challengePos", "settingsPos" };
		for (int i = 0; i < tabs.Length; i++)
		{
			tabs[i]();
			Assert.Equal(states[i], menu.mainAnim.state);
			for (int j = 0; j < tabs.Length; j++) Assert.Equal(i == j, menu.onglets[j].highlight.activeSelf);
		}

		// Back from a challenge, the menu opens on the challenge tab.
		Play.Settings.challenge = true;
		Play.Load("menu");
		menu = Play.Find<MenuManagerScript>("MenuManager");
		Assert.Equal("challengePos", menu.mainAnim.state);
		Assert.True(menu.onglets[3].highlight.activeSelf);
	}

	[Fact]
	public void LaunchingALevelFromTheMapLoadsItAndTheMapComesBackToIt()
	{
		Play.Start();
		Menu();
		Play.Settings.challenge = true;
		Host.FindAny("MenuManager").SendMessage("LaunchLevel", 5);
		Host.Frame();
		Assert.Equal("level_5", SceneManager.GetActiveScene().name);
		Assert.Equal(5, Play.Settings.lastLevel);
		Assert.False(Play.Settings.challenge);
		Assert.Equal(5, PlayerPrefs.GetInt("LastLevelLaunch"));
		Play.Load("menu");
		Assert.Equal(4 * -578f, Play.Find<MenuManagerScript>("MenuManager").contentScroll.localPosition.x);

		// A new run knows no last level: the saved one is used.
		Play.Start(keepProgress: true);
		Assert.Equal(4 * -578f, Play.Find<MenuManagerScript>("MenuManager").contentScroll.localPosition.x);
	}

	[Fact]
	public void RatePromptLaterAsksAgainNeverDoesNot()
	{
		Play.Start();
		SetAll(1, "unlock_level_2", "newunlock_level_3");
		Menu();
		PanelRateScript rate = Play.Find<PanelRateScript>("PanelRate");
		Assert.True(rate.mainGO.activeSelf);
		rate.Later();
		Assert.Equal(1, PlayerPrefs.GetInt("rateLater"));
		Assert.False(rate.mainGO.activeSelf);

		SetAll(1, "unlock_level_4", "force_unlock_4", "newunlock_level_5");
		Play.Load("menu");
		rate = Play.Find<PanelRateScript>("PanelRate");
		Assert.True(rate.mainGO.activeSelf);
		rate.Close();
		Assert.False(rate.mainGO.activeSelf);

		SetAll(1, "unlock_level_6", "unlock_level_7", "unlock_level_8", "force_unlock_8", "newunlock_level_9");
		Play.Load("menu");
		rate = Play.Find<PanelRateScript>("PanelRate");
		Assert.False(rate.mainGO.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_level_9"));

		rate.Show();
		TextWriter output = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { rate.Rate(); }
		finally { Console.SetOut(output); }
		Assert.Contains("OpenURL market://details?id=" + Scenes.PackageName, log.ToString());
		Assert.False(rate.mainGO.activeSelf);

		rate.Show();
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(rate.mainGO.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("rateLater"));
	}

	[Fact]
	public void LoadingScreenLeadsToTheTutorialThenToTheMenu()
	{
		Play.Start();
		Assert.Equal("level_1", SceneManager.GetActiveScene().name);
		PlayerPrefs.SetInt("tutoFinish", 1);
		PlayerPrefs.Save();
		Play.Start(keepProgress: true);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LoopSpriteCyclesAndOSHiderFollowsThePlatform()
	{
		Play.Start();
		Menu();
		Image image = Play.Find<LoopSpriteScript>("LoopSprite").reference;
		string[] sprites = { "01", "02", "03", "01" };
		for (int i = 0; i < sprites.Length; i++)
		{
			Host.Wait(i == 0 ? 0.1f : 0.3f);
			Assert.Equal(sprites[i], image.sprite.name);
		}
		Assert.True(Host.FindAny("OSHider").activeSelf);

		SceneManager.LoadScene("menu");
		Host.Frame();
		Play.Find<OSHiderScript>("OSHider").OS = OSHiderScript.visible.iOS;
		Host.Frame();
		Assert.False(Host.FindAny("OSHider").activeSelf);
	}
}
