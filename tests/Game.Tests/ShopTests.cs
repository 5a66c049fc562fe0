// The menu's shop (gem store, gold packs, promo, daily cards), the daily challenge, the lives timer
// and the come-back notifications.
using System;
using System.Linq;
using System.Text.Json;
using CompleteProject;
using Prime31;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	static void Menu()
	{
		Play.Start();
		PlayerPrefs.SetInt("tutoFinish", 1);
		Play.Load("menu");
	}

	/// <summary>A new process with these prefs saved, through the loading screen to the menu.</summary>
	static void Restart(Action prefs)
	{
		PlayerPrefs.SetInt("tutoFinish", 1);
		prefs();
		PlayerPrefs.Save();
		Play.Start(keepProgress: true);
	}

	static string Stamp(DateTime t) { return t.ToBinary().ToString(); }

	static double FromMidnight(string key) { return (DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key))) - DateTime.Today.AddDays(1)).TotalSeconds; }

	static string Receipt(string id, string package)
	{
		string json = JsonSerializer.Serialize(new { packageName = package, productId = id, purchaseToken = "p", purchaseTime = 1L, purchaseState = 0 });
		return JsonSerializer.Serialize(new { Store = "GooglePlay", TransactionID = "t", Payload = JsonSerializer.Serialize(new { json, signature = "s" }) });
	}

	static void Pay(string id, string receipt = null)
	{
		Product product = new Product(Purchaser.GetController().products.WithID(id), receipt ?? Receipt(id, Scenes.PackageName));
		Play.Find<Purchaser>("Purchaser").ProcessPurchase(new PurchaseEventArgs(product));
	}

	[Fact]
	public void GemShopShowsTheStorePricesAndAStorePurchaseCreditsNothing()
	{
		Menu();
		Host.Frame();
		Play.Find<MenuManagerScript>("MenuManager").GoShop();
		string[] prices = { "$0.99", "$2.99", "$4.99", "$9.99", "$19.99", "$34.99", "$2.99", "$1.99" };
		foreach (LocalizePriceScript.id id in Enum.GetValues<LocalizePriceScript.id>())
			Assert.Equal(prices[(int)id], Play.Find<Text>("LocalizePrice_" + id).text);
		Play.Find<Purchaser>("Purchaser").BuyConsumable("emerald_tier_6");
		Host.Wait(0.1f);
		Assert.Equal(10, Play.Settings.MyDiamond);
	}

	[Fact]
	public void PaidPurchaseCreditsItsGemsAndABadReceiptNothing()
	{
		Menu();
		Host.Frame();
		GameSettingsScript s = Play.Settings;
		int[] gems = { 15, 50, 100, 250, 500, 1000 };
		for (int i = 0; i < gems.Length; i++)
		{
			int before = s.MyDiamond;
			Pay("emerald_tier_" + (i + 1));
			Assert.Equal(before + gems[i], s.MyDiamond);
		}
		Pay("emerald_tier_6", Receipt("emerald_tier_6", "com.example.other"));
		Pay("emerald_tier_6", "not a receipt");
		Pay("emerald_tier_6", JsonSerializer.Serialize(new { Store = "GooglePlay", TransactionID = "t", Payload = "{}" }));
		Assert.Equal(10 + 1915, s.MyDiamond);
		Assert.True(Play.Find<SettingsScript>("Panel_settings").removeAdsButton.activeSelf);
	}

	[Fact]
	public void RemoveAdsAndPromoPurchasesHideTheRemoveAdsButton()
	{
		Menu();
		Host.Frame();
		GameObject button = Play.Find<SettingsScript>("Panel_settings").removeAdsButton;
		Assert.True(button.activeSelf);
		Pay("remove_ads");
		Assert.False(button.activeSelf);
		Assert.Equal(42, PlayerPrefs.GetInt("deviceSystemXY"));
		Assert.Equal(10, Play.Settings.MyDiamond);
		Host.Frame();
		Play.Start(keepProgress: true);
		Assert.False(Play.Find<SettingsScript>("Panel_settings").removeAdsButton.activeSelf);

		Menu();
		Host.Frame();
		Pay("promo_start");
		GameSettingsScript s = Play.Settings;
		Assert.Equal(new[] { 110, 17, 17, 17 }, new[] { s.MyDiamond, s.MyShield, s.MySleep, s.MySpeed });
		Assert.Equal(42, PlayerPrefs.GetInt("deviceSystemXY"));
		Assert.False(Play.Find<SettingsScript>("Panel_settings").removeAdsButton.activeSelf);
	}

	[Fact]
	public void GoldPacksTradeGemsForGoldAndShortGemsOpenTheGemShop()
	{
		Menu();
		GameSettingsScript s = Play.Settings;
		MenuManagerScript menu = Play.Find<MenuManagerScript>("MenuManager");
		int[] packs = { 500, 5000, 50000 }, costs = { 10, 80, 700 };
		for (int i = 0; i < packs.Length; i++)
		{
			int gold = s.MyGold;
			s.MyDiamond = costs[i];
			Play.Find<PanelShopScript>("PanelShop").buyGold(packs[i]);
			Assert.Equal(new[] { 0, gold + packs[i] }, new[] { s.MyDiamond, s.MyGold });
			s.MyDiamond = costs[i] - 1;
			menu.GoMap();
			Play.Find<PanelShopScript>("PanelShop").buyGold(packs[i]);
			Assert.Equal(new[] { costs[i] - 1, gold + packs[i] }, new[] { s.MyDiamond, s.MyGold });
			Assert.Equal("shopPos", menu.mainAnim.state);
			Assert.Equal(577f, menu.contentShop.localPosition.y);
		}
	}

	[Fact]
	public void PromoShowsOnceItsStartHasPassedAndRunsToMidnight()
	{
		Menu();
		Assert.False(PanelShopScript.promoOn);
		Restart(() => PlayerPrefs.SetString("promoStart", Stamp(DateTime.Now.AddMinutes(-1))));
		PanelShopScript shop = Play.Find<PanelShopScript>("PanelShop");
		Assert.True(PanelShopScript.promoOn && shop.promoGO.activeSelf && shop.promoOnglet.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("promoShowed"));
		Assert.InRange(FromMidnight("promoStart"), -1, 1);
		Play.Start(keepProgress: true);
		Assert.True(PanelShopScript.promoOn);

		Restart(() => PlayerPrefs.SetString("promoStart", Stamp(DateTime.Now.AddMinutes(-1))));
		Assert.False(PanelShopScript.promoOn || Play.Find<PanelShopScript>("PanelShop").promoGO.activeSelf);
	}

	static void AssertDraw(OneCardScript[] cards)
	{
		Assert.Contains(cards[0].currCard, new[] { OneCardScript.card.fly, OneCardScript.card.tnt, OneCardScript.card.nitro });
		Assert.NotEqual(cards[0].currCard, cards[1].currCard);
		Assert.NotEqual(cards[1].currCard, cards[2].currCard);
		Assert.Contains(cards[2].currCard, new[] { OneCardScript.card.shield, OneCardScript.card.sleep, OneCardScript.card.speed });
		foreach (OneCardScript card in cards)
			Assert.Equal(card.currCard.ToString(), card.icon.sprite.name);
	}

	static string[] Cards() { return Play.Find<ShopCardsScript>("ShopCards").cardsScript.Select(c => c.currCard.ToString()).ToArray(); }

	[Fact]
	public void ShopDrawsThreeCardsOnTheFirstVisit()
	{
		Menu();
		ShopCardsScript shop = Play.Find<ShopCardsScript>("ShopCards");
		AssertDraw(shop.cardsScript);
		Assert.True(shop.notifShop.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("notifShop"));
	}

	[Fact]
	public void ShopKeepsItsCardsUntilMidnightThenDrawsNewOnes()
	{
		Menu();
		string[] drawn = Cards();
		string deadline = PlayerPrefs.GetString("cardTime");
		Assert.InRange(FromMidnight("cardTime"), -1, 1);
		Play.Start(keepProgress: true);
		Assert.Equal(drawn, Cards());
		Assert.Equal(deadline, PlayerPrefs.GetString("cardTime"));

		Restart(() =>
		{
			PlayerPrefs.SetString("cardTime", Stamp(DateTime.Now.AddSeconds(-1)));
			PlayerPrefs.SetInt("newDayChallenge", 0);
		});
		Assert.Equal(1, PlayerPrefs.GetInt("newDayChallenge"));
		for (int i = 0; i < 100; i++)
		{
			Assert.InRange(FromMidnight("cardTime"), -1, 1);
			AssertDraw(Play.Find<ShopCardsScript>("ShopCards").cardsScript);
			PlayerPrefs.SetString("cardTime", Stamp(DateTime.Now.AddSeconds(-1)));
			Host.Pause(false);
			Play.Find<MenuManagerScript>("MenuManager").GoShop();
		}
	}

	[Fact]
	public void ChallengeOfTheDayFollowsTheTwelveDayCycleAndLaunchesItsLevel()
	{
		Menu();
		PanelChallengeScript panel = Play.Find<PanelChallengeScript>("PanelChallenge");
		panel.Refresh();
		int level = new[] { 1, 5, 9, 4, 2, 6, 10, 8, 3, 7, 11, 12 }[(DateTime.Now.Day - 1) % 12];
		Assert.Equal("Level " + level, panel.levelText.text);
		Assert.Equal(level % 4 == 0 ? "04" : level.ToString("00"), panel.imageLevel[0].sprite.name);
		panel.LaunchChallenge();
		Assert.Equal(level, Play.Settings.lastLevel);
		Assert.True(Play.Settings.challenge);
		Host.Frame();
		Assert.Equal("level_" + level, SceneManager.GetActiveScene().name);
	}

	/// <summary>The weekday's reward counter and the panel's amounts for it, as the game pays them.</summary>
	static (int have, int[] amounts) Reward(PanelChallengeScript p, GameSettingsScript s)
	{
		switch (DateTime.Now.DayOfWeek)
		{
			case DayOfWeek.Monday: return (s.MyGold, p.goldRewards);
			case DayOfWeek.Tuesday: return (s.MyTNT, p.cardsRewards);
			case DayOfWeek.Wednesday: return (s.MySleep, p.boostRewards);
			case DayOfWeek.Thursday: return (s.MyNitro, p.cardsRewards);
			case DayOfWeek.Friday: return (s.MyShield, p.boostRewards);
			case DayOfWeek.Saturday: return (s.MySeagull, p.cardsRewards);
			default: return (s.MySpeed, p.boostRewards);
		}
	}

	[Fact]
	public void ChallengeTierIsCreditedOnceInTheWeekdaysCurrency()
	{
		Menu();
		PanelChallengeScript panel = Play.Find<PanelChallengeScript>("PanelChallenge");
		GameSettingsScript s = Play.Settings;
		(int start, int[] amounts) = Reward(panel, s);
		GameObject badge = Play.Find<ShopCardsScript>("ShopCards").notifChallenge;
		Assert.True(badge.activeSelf);
		Assert.False(panel.allValid[0].activeSelf);
		PlayerPrefs.SetInt("newDayChallenge", 0);
		PlayerPrefs.SetInt("lastChallenge", 0);
		panel.Refresh();
		Assert.False(badge.activeSelf);
		Host.Wait(0.9f);
		Assert.Equal(start, Reward(panel, s).have);
		Host.Wait(0.2f);
		Assert.Equal(start + amounts[0], Reward(panel, s).have);
		Assert.True(panel.allValid[0].activeSelf);
		panel.Refresh();
		PlayerPrefs.SetInt("lastChallenge", 1);
		panel.Refresh();
		Host.Wait(1.1f);
		Assert.Equal(start + amounts[0] + amounts[1], Reward(panel, s).have);

		PlayerPrefs.SetInt("newDayChallenge", 1);
		panel.Refresh();
		Assert.Equal(new[] { 0, 0, -1 }, new[] { PlayerPrefs.GetInt("rewardWood"), PlayerPrefs.GetInt("rewardIron"), PlayerPrefs.GetInt("lastChallenge") });
	}

	[Fact]
	public void LivesComeBackPastTheirDeadlineAndTheTimerHidesWhenFull()
	{
		Play.Start();
		Restart(() =>
		{
			PlayerPrefs.SetInt("mylife", 3);
			PlayerPrefs.SetString("lifeValue", Stamp(DateTime.Now.AddHours(-3)));
		});
		Assert.Equal(10, Play.Settings.MyLife);
		Assert.False(Play.Find<LifeSettingsScript>("LifeSettings").goTime.activeSelf);
		Restart(() =>
		{
			PlayerPrefs.SetInt("mylife", 3);
			PlayerPrefs.SetString("lifeValue", Stamp(DateTime.Now.AddSeconds(-10)));
		});
		Assert.Equal(4, Play.Settings.MyLife);
		Assert.True(Play.Find<LifeSettingsScript>("LifeSettings").goTime.activeSelf);
	}

	[Fact]
	public void LivesTimerShowsMinutesAndSecondsToTheDeadline()
	{
		Play.Start();
		Restart(() =>
		{
			PlayerPrefs.SetInt("mylife", 3);
			PlayerPrefs.SetString("lifeValue", Stamp(DateTime.Now.AddSeconds(307.5)));
		});
		LifeSettingsScript life = Play.Find<LifeSettingsScript>("LifeSettings");
		Assert.True(life.goTime.activeSelf);
		Assert.Matches("^05:0[5-7]$", life.valueTime.text);
		Assert.Equal(3, Play.Settings.MyLife);
	}

	static long[] Scheduled() { return EtceteraAndroid.scheduledNotifications.Select(n => n.configuration.secondsFromNow).ToArray(); }

	[Fact]
	public void ComeBackNotificationsAreScheduledAtOneThreeAndSevenDaysAndReplacedOnResume()
	{
		Menu();
		long[] days = { 86400, 3 * 86400, 7 * 86400 };
		Assert.Equal(days, Scheduled());
		int[] ids = EtceteraAndroid.scheduledNotifications.Select(n => n.id).ToArray();
		Host.Pause(true);
		Host.Pause(false);
		Assert.Equal(days, Scheduled());
		Assert.Empty(EtceteraAndroid.scheduledNotifications.Select(n => n.id).Intersect(ids));

		Play.Start();
		PlayerPrefs.SetInt("tutoFinish", 1);
		PlayerPrefs.SetInt("notifSetting", 0);
		Play.Load("menu");
		Host.Pause(false);
		Assert.Empty(Scheduled());
	}

	[Fact]
	public void LivesFullNotificationIsScheduledUnderTenLivesAndReplacedOnReturn()
	{
		Play.Start();
		Restart(() =>
		{
			PlayerPrefs.SetInt("mylife", 4);
			PlayerPrefs.SetString("lifeValue", Stamp(DateTime.Now.AddMinutes(10)));
		});
		long[] days = { 86400, 3 * 86400, 7 * 86400 };
		Assert.Equal(days, Scheduled().Take(3));
		Assert.InRange(Scheduled()[3], 600 + 5 * 900 - 1, 600 + 5 * 900);
		Play.Find<MenuManagerScript>("MenuManager").LaunchLevel(1);
		Host.Frame();
		Play.Load("menu");
		Assert.InRange(Assert.Single(Scheduled().Skip(3)), 600 + 5 * 900 - 2, 600 + 5 * 900);

		Restart(() =>
		{
			PlayerPrefs.SetInt("mylife", 9);
			PlayerPrefs.SetString("lifeValue", Stamp(DateTime.Now.AddSeconds(-10)));
		});
		Assert.Equal(10, Play.Settings.MyLife);
		Assert.Equal(days, Scheduled());
	}
}
