// A run in a level: magnets, nitro, the finish line, lives, revivals and ads.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
	/// <summary>A player past the tutorial starts the game (ads load then): in the menu.</summary>
	static void PastTutorial()
	{
		Play.Start();
		PlayerPrefs.SetInt("tutoFinish", 1);
		PlayerPrefs.Save();
		Play.Start(true);
	}

	/// <summary>Level n (respawn points at x 10, 50 and 90), past the tutorial; returns the player.</summary>
	static CharacterController Level(int n)
	{
		PastTutorial();
		Play.Load("level_" + n);
		Host.Frame();
		return Voulpy;
	}

	static CharacterController Voulpy { get { return Play.Find<CharacterController>("Voulpy"); } }

	static void Enter(string trigger, Collider other) { Host.Trigger(GameObject.Find(trigger), other, true); }

	/// <summary>Runs the game clock seconds forward in a few frames (timeScale 50).</summary>
	static void Run(float seconds)
	{
		Time.timeScale = 50;
		Host.Wait(seconds / 50);
		Time.timeScale = 1;
	}

	/// <summary>Runs for seconds, then the player crosses the finish line.</summary>
	static PanelEndScript Finish(float seconds)
	{
		Run(seconds);
		Enter("Finish", Voulpy);
		return Play.Find<PanelEndScript>("PanelEnd");
	}

	/// <summary>A frame on, the player dies at x, and the revival panel has popped up.</summary>
	static PanelRezScript Die(float x)
	{
		Host.Frame();
		Voulpy.transform.position = new Vector3(x, 0, 0);
		Enter("DeathZone", Voulpy);
		Host.Wait(0.7f);
		return Play.Find<PanelRezScript>("PanelRez");
	}

	/// <summary>The interstitials shown (as the ads stand-in logs them) while act runs.</summary>
	static int Interstitials(Action act)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { act(); }
		finally { Console.SetOut(console); }
		return Regex.Matches(log.ToString(), @"^Interstitial \S+ shown$", RegexOptions.Multiline).Count;
	}

	[Fact]
	public void MagnetsPullTheAirbornePlayerAndLetGoOnTheGround()
	{
		CharacterController player = Level(2);
		MagnetScript magnet = Play.Find<MagnetScript>("Magnet");
		player.isGrounded = false;
		player.velocity = new Vector3(0, -1, 0);
		Enter("Magnet", player);
		Host.Frame();
		Assert.Equal(new Vector3(3, 1, 0), player.transform.position);
		player.isGrounded = true;
		Host.Frame();
		Assert.False(magnet.inside);
		player.isGrounded = false;
		Host.Frame();
		Assert.Equal(new Vector3(3, 1, 0), player.transform.position);
		Enter("Magnet", player);
		player.velocity = new Vector3(0, 1, 0);
		Host.Frame();
		Assert.Equal(new Vector3(3, 1, 0), player.transform.position);

		MagnetWallScript wall = Play.Find<MagnetWallScript>("MagnetWall");
		player.transform.position = Vector3.zero;
		Enter("MagnetWall", player);
		Host.Frame();
		Assert.Equal(new Vector3(6, 1, 0), player.transform.position);
		player.isGrounded = true;
		Host.Frame();
		Assert.False(wall.inside);
		Assert.Equal(new Vector3(6, 1, 0), player.transform.position);
	}

	[Fact]
	public void NitroRunsOnRealTimeKeepsItsRestOverAPauseAndEndsOnce()
	{
		Level(2);
		NitroScript nitro = Play.Find<NitroScript>("Voulpy");
		GameObject ready = Play.Find<ActivateBonusScript>("ActivateBonus").readyGO;
		ready.SetActive(false);
		nitro.GetNitro();
		Assert.True(nitro.canvasSlider.activeSelf);
		nitro.UseNitro();
		Time.timeScale = 0.5f;
		Host.Wait(1.2f);
		Assert.Equal(0.6f, nitro.nitroSlider.value, 0.01f);
		Play.Find<PlayerController>("Voulpy").StopUsingNitro();
		Host.Wait(1);
		Assert.Equal(0.6f, nitro.nitroSlider.value, 0.01f);
		nitro.UseNitro();
		Host.Wait(1.2f);
		Assert.Equal(0.2f, nitro.nitroSlider.value, 0.01f);
		Assert.True(nitro.canvasSlider.activeSelf);
		Assert.False(ready.activeSelf);
		Host.Wait(0.7f);
		Assert.False(nitro.canvasSlider.activeSelf);
		Assert.True(ready.activeSelf);
		ready.SetActive(false);
		Host.Frame();
		Assert.False(ready.activeSelf);
	}

	[Fact]
	public void NitroRewardShowsItsItemsOneByOneThenHidesItself()
	{
		Level(2);
		NitroRewardScript reward = Play.Find<NitroRewardScript>("NitroReward");
		GameObject[] items = reward.allNitroGold;
		reward.gameObject.SetActive(true);
		Assert.Equal(new[] { true, false }, items.Take(2).Select(i => i.activeSelf));
		Host.Wait(0.06f);
		Assert.Equal(new[] { true, true, false }, items.Take(3).Select(i => i.activeSelf));
		Host.Wait(0.3f);
		Assert.All(items, i => Assert.True(i.activeSelf));
		Host.Wait(4.5f);
		Assert.True(reward.gameObject.activeSelf);
		Host.Wait(0.2f);
		Assert.False(reward.gameObject.activeSelf);
	}

	[Fact]
	public void FinishingALevelScoresMissionsMedalTimeAndGoldAndUnlocksTheNext()
	{
		Level(4); // missions: noMonster 2, plane 3, gold 100; medals: gold <= 48 s, iron <= 68 s
		GameSettingsScript settings = Play.Settings;
		MissionsLevelScript missions = Play.Find<MissionsLevelScript>("Missions");
		missions.currMonster = 2;
		missions.currCircle = 1;
		missions.currGold = 120;
		Play.Find<LevelDataScript>("LevelData").emerald = 2;
		int gold = settings.MyGold, gems = settings.MyDiamond;
		Enter("Finish", new GameObject("Box").AddComponent<Collider>());
		Assert.False(Host.FindAny("PanelEnd").activeSelf);

		PanelEndScript end = Finish(50);
		Assert.True(end.gameObject.activeSelf);
		Assert.Equal(new[] { "MONSTERS AT MOST  2/2", "PLANE RINGS  1/3", "GOLD  100/100" }, end.missionsStr.Select(t => t.text));
		Assert.Equal(new[] { 1, 0, 1 }, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetInt("level_4_" + i)));
		Host.Wait(2);
		Assert.Equal(new[] { "stars", null, "stars" }, end.starsSprite.Select(s => s.sprite?.name));
		Assert.DoesNotContain("stars_3", PlayGamesPlatform.Instance.UnlockedAchievements);
		Assert.Equal("medaille fer", end.medal.sprite.name);
		Assert.Equal(50, PlayerPrefs.GetFloat("best_record4"), 0.05);
		Assert.InRange(PlayGamesPlatform.Instance.Board("level_4").Single().value, 49950, 50050);
		Assert.Equal(gold + 120, settings.MyGold);
		Assert.Equal(gems + 2, settings.MyDiamond);
		Assert.Equal(1, PlayerPrefs.GetInt("newunlock_level_5"));
	}

	[Fact]
	public void MedalAndRecordFollowTheTimeAndAChallengeKeepsNoRecordNorUnlock()
	{
		Level(4); // medals: gold <= 48 s, iron <= 68 s; challenge: gold <= 38 s, iron <= 58 s
		Play.Find<MissionsLevelScript>("Missions").currMonster = 3;
		PanelEndScript end = Finish(45);
		Assert.Equal(0, PlayerPrefs.GetInt("level_4_0"));
		Assert.Equal("icon_gold", end.medal.sprite.name);
		Assert.Equal(45, PlayerPrefs.GetFloat("best_record4"), 0.05);

		Play.Load("level_4");
		end = Finish(70);
		Assert.Equal("medaille bois", end.medal.sprite.name);
		Assert.Equal(45, PlayerPrefs.GetFloat("best_record4"), 0.05);
		Assert.StartsWith("45.0", end.bestText.text);

		PlayerPrefs.DeleteKey("newunlock_level_5");
		Play.Settings.challenge = true;
		Play.Load("level_4");
		end = Finish(40);
		Assert.Equal("medaille fer", end.medal.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("lastChallenge"));
		Assert.Equal(45, PlayerPrefs.GetFloat("best_record4"), 0.05);
		Assert.Equal(0, PlayerPrefs.GetInt("newunlock_level_5"));
		Assert.Equal(3, PlayGamesPlatform.Instance.Board("level_4").Count);
	}

	[Fact]
	public void OutOfLivesOfferSellsTenLivesForTwelveGemsOrOpensTheGemPanel()
	{
		Level(2);
		GameSettingsScript settings = Play.Settings;
		settings.MyLife = 1;
		settings.MyDiamond = 11;
		Decline();
		PanelNoLifeScript panel = Play.Find<PanelNoLifeScript>("PanelNoLife");
		Assert.Equal(0, settings.MyLife);
		Assert.True(panel.mainGO.activeSelf);
		Assert.Equal(Color.red, panel.priceButton.color);
		panel.BuyLife();
		Assert.True(panel.panelGems.mainGO.activeSelf);
		Assert.Equal(11, settings.MyDiamond);
		Assert.True(panel.mainGO.activeSelf);

		panel.panelGems.mainGO.SetActive(false);
		settings.MyDiamond = 12;
		panel.Open();
		Assert.Equal(Color.white, panel.priceButton.color);
		panel.BuyLife();
		Assert.Equal(0, settings.MyDiamond);
		Assert.Equal(10, settings.MyLife);
		Assert.False(panel.mainGO.activeSelf);
		Assert.False(panel.panelGems.mainGO.activeSelf);
	}

	[Fact]
	public void DyingOffersAFreeRevivalAtTheNearestRespawnPoint()
	{
		Level(3);
		LevelDataScript run = Play.Find<LevelDataScript>("LevelData");
		PanelRezScript rez = Die(45);
		Assert.True(rez.freeGO.activeSelf);
		Assert.False(rez.priceGO.activeSelf);
		rez.RezMe();
		Assert.Equal(new Vector3(50, 0, 0), Voulpy.transform.position);
		Assert.Equal(10, Play.Settings.MyDiamond);
		Assert.False(PanelRezScript.isShow);
		Host.Wait(3.5f);
		Assert.Same(run, Play.Find<LevelDataScript>("LevelData"));
	}

	[Fact]
	public void RevivalCostsThreeGemsOrAVideoAndTooFewGemsOpenTheGemPanel()
	{
		Level(3);
		PlayerPrefs.SetInt("freeRez", 0);
		Play.Load("level_3");
		GameSettingsScript settings = Play.Settings;
		PanelRezScript rez = Die(45);
		Assert.True(rez.priceGO.activeSelf);
		Assert.True(rez.rewardedRez.activeSelf);
		rez.RezMe();
		Assert.Equal(7, settings.MyDiamond);
		Assert.Equal(new Vector3(50, 0, 0), Voulpy.transform.position);

		settings.MyDiamond = 2;
		Die(85).RezMe();
		Assert.True(rez.panelGems.mainGO.activeSelf);
		Assert.Equal(2, settings.MyDiamond);
		Assert.Equal(new Vector3(85, 0, 0), Voulpy.transform.position);
		rez.RewardedAds();
		Assert.Equal(new Vector3(90, 0, 0), Voulpy.transform.position);
		Assert.False(PanelRezScript.isShow);
	}

	[Fact]
	public void DecliningTheRevivalOrDyingBeforeTheStartRestartsTheLevel()
	{
		Level(3);
		LevelDataScript run = Play.Find<LevelDataScript>("LevelData");
		Die(45);
		Host.Wait(2.8f);
		Assert.Same(run, Play.Find<LevelDataScript>("LevelData"));
		Host.Wait(0.3f);
		Assert.NotSame(run, Play.Find<LevelDataScript>("LevelData"));

		SceneManager.LoadScene("level_3");
		Host.Frame();
		run = Play.Find<LevelDataScript>("LevelData");
		Voulpy.transform.position = new Vector3(45, 0, 0);
		Enter("DeathZone", Voulpy);
		Assert.Equal(Vector3.zero, Voulpy.transform.position);
		Host.Frame();
		Assert.NotSame(run, Play.Find<LevelDataScript>("LevelData"));
	}

	/// <summary>The player dies and lets the revival panel run out.</summary>
	static void Decline()
	{
		Die(45);
		Run(3.5f);
	}

	[Fact]
	public void ThirdDeclinedRevivalShowsAnInterstitialNotTwiceInSixtySecondsNorOnceAdsAreRemoved()
	{
		Level(3);
		Run(60);
		Assert.Equal(0, Interstitials(() => { Decline(); Decline(); }));
		Assert.Equal(1, Interstitials(Decline));
		Assert.Equal(0, Interstitials(Decline));
		Run(60);
		PlayerPrefs.SetInt("deviceSystemXY", 42);
		Assert.Equal(0, Interstitials(Decline));
		PlayerPrefs.SetInt("deviceSystemXY", 0);
		Assert.Equal(1, Interstitials(Decline));
	}

	[Fact]
	public void RewardedVideoForABoostGivesOneShieldSleepAndSpeed()
	{
		PastTutorial();
		GameSettingsScript settings = Play.Settings;
		Play.Find<PanelBoostScript>("PanelBoost").RewardedAds();
		Assert.Equal(new[] { 4, 4, 4 }, new[] { settings.MyShield, settings.MySleep, settings.MySpeed });
	}
}
