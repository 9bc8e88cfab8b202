/*
 * Plays one scenario per job through a fresh Play. Each Play has its own save folder and can be
 * seeded with a CSV from Play.Save. The scene is driven with commands: "send Object Method arg",
 * "wait seconds", "key", "pause" and "quit". Each test then checks component state, which objects
 * are active, and the text the game wrote out. Tests run one at a time, and disposing a Play
 * restores the console, resets the platform, deletes the folder and fails if any exception was
 * written.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job (J1-J21), played through the start program's scene and commands.
public class JobTests
{
	/// <summary>
	/// Opens the main menu. Most menu tests follow it with "wait 1" so the opening can finish.
	/// </summary>
	const string OpenMenu = "send MenuManager OnMenuOpenBtnTap";

	[Fact]
	public void J01_StartSetsDefaultsAndStartsAdsAnalyticsAndThePendingCheck()
	{
		// No save is written, so every owner loads its defaults.
		using var play = new Play();
		// The instance stored in Awake must hold the scene's own GameState.
		Assert.Same(play.State, DataManager.Instance().gameState);
		Assert.Equal(1, play.Get<HeroState>("HeroState").Level);
		// A characterId of -1 marks an empty support area.
		Assert.Equal(-1, play.Get<SupportArea>("SupportArea0").characterId);
		Assert.True(play.Active("AdcropsBtn"));
		Assert.Contains("AdMob banner YOUR_BANNER_AD_UNIT_ID: shown", play.Output);
		Assert.Contains("Google Analytics event: Button / Push / Start", play.Output);
	}

	[Fact]
	public void J02_TappingTheHeroMakesVoltageCountsTheTapAndShowsIt()
	{
		using var play = new Play();
		// Two taps at level 1 give 5 V each, for 10 V and two counted taps.
		play.Run("send Hero OnTapHero", "send Hero OnTapHero");
		Assert.Equal(10, play.State.JapanVoltage);
		Assert.Equal(2, play.State.TotalHeroTapNum);
		Assert.Equal(10, play.State.HeroScore);
		Assert.Equal(1f, play.Get<Hero>("Hero").animator.speed);
		Assert.Contains("Sound AudioSE: Voltage", play.Output);
		Assert.Contains(play.Get<VoltageTextRadial>("HeroVoltageText").voltageTexts, text => text.text.text == "5V");
	}

	[Fact]
	public void J03_TheCounterRollsToTheVoltageAndLightsTheAreasPassed()
	{
		// The save puts 25000 in the voltage field, and two seconds lets the counter finish
		// rolling.
		using var play = new Play(Play.Save(25000));
		play.Run("wait 2");
		var digits = play.Get<RollNumberManager>("RollNumberManager").rollNumbers.Select(digit => digit.currentNumber);
		// rollNumbers holds the ones digit first, so it is reversed to read as a number; 15 slots
		// give the leading zeros.
		Assert.Equal("000000000025000", string.Concat(digits.Reverse()));
		Assert.True(play.Active("AreaEnergy0Light"));
		Assert.False(play.Active("AreaEnergy1Light"));
		// RollNumber14 is set directly to check that one digit settles on its own within 0.6 s.
		var digit = play.Get<RollNumber>("RollNumber14");
		digit.SetNumber(7);
		play.Run("wait 0.6");
		Assert.Equal(7, digit.currentNumber);
	}

	[Fact]
	public void J04_PassingAStageTellsThePercentAndAnAreaShowsItsAchievement()
	{
		// At stage 3 with 9999, one 5 V tap reaches 10004 and passes into stage 4. Six seconds
		// lets the info text and the popup appear.
		using (var play = new Play(Play.Save(9999, stage: 3))) {
			play.Run("send Hero OnTapHero", "wait 6");
			Assert.Equal(4, play.State.JapanStage);
			Assert.Equal("日本の11%を明るくしました！", play.Get<Text>("InfoText").text);
			Assert.True(play.Active("PopUp"));
			Assert.Equal("北海道エリア制覇！！", play.Get<Text>("PopUpMessage").text);
		}
		// A save already past the last stage must show Congratulations right after start.
		using (var play = new Play(Play.Save(300000000000000, stage: 36))) {
			Assert.True(play.Active("Congratulations"));
		}
	}

	[Fact]
	public void J05_ReleasingASupportTellsItLogsItAndRefreshesTheOpenMenu()
	{
		using var play = new Play(Play.Save(11200));
		// Area 0's placement menu is opened first so the refresh of an open menu can be seen:
		// SupportBtn1 is hidden before the release and shown after it.
		play.Run("send MenuManager OnSupportIconTap 0", "wait 1");
		Assert.False(play.Active("SupportBtn1"));
		// 11200 + 5 = 11205 releases the next support, while RuleTests shows that reaching exactly
		// 11200 does not.
		play.Run("send Hero OnTapHero", "wait 6");
		Assert.Equal(1, play.State.SupportStage);
		Assert.True(play.Active("SupportBtn1"));
		Assert.Equal("エレクトリックドッグが解放されました！", play.Get<Text>("InfoText").text);
		Assert.Contains("Google Analytics event: Member / Unlock / Dog", play.Output);
	}

	[Fact]
	public void J06_APlacedSupportGeneratesEveryThreeSecondsUntilItsLifeEnds()
	{
		using var play = new Play();
		// Places character 0 in area 1. After 3.5 s it has generated once, for 2 V.
		play.Run("send MenuManager OnSupportIconTap 1", "wait 1", "send SupportSetMenu SelectCharacter 0", "wait 3.5");
		var area = play.Get<SupportArea>("SupportArea1");
		Assert.Equal(0, area.characterId);
		Assert.Equal(2, play.State.JapanVoltage);
		Assert.Equal(2, play.Get<SupportState>("SupportState0").TotalVoltage);
		// The life gauge should be about half spent at this point.
		Assert.InRange(area.Gage.fillAmount, 0.4f, 0.6f);
		// About 6.5 s after placing, the support's life has ended and the area is empty again.
		play.Run("wait 3");
		Assert.Equal(-1, area.characterId);
	}

	[Fact]
	public void J07_MenusOpenPickAPageGoBackCloseAndLeaveForTheTitle()
	{
		using var play = new Play();
		var menu = play.Get<MenuManager>("MenuManager");
		// Menu entry 4 is the rule page, one level deep (currentStage 1), and its scroll starts at
		// the top.
		play.Run(OpenMenu, "wait 1", "send MainMenu OnTapBtnMenuSelect 4", "wait 1");
		Assert.Equal(1, menu.currentStage);
		Assert.True(play.Active("RuleMenu"));
		Assert.False(play.Active("BicycleMenu"));
		Assert.Equal(1f, play.Get<ScrollRect>("RuleScroll").verticalNormalizedPosition);
		// Back while the sound panel is open closes only that panel and keeps the menu level.
		play.Run("send MenuManager OnSoundOpenBtnTap", "send MenuManager OnMenuBackBtnTap");
		Assert.False(play.Active("SoundMenu"));
		Assert.Equal(1, menu.currentStage);
		play.Run("send MenuManager OnMenuBackBtnTap", "wait 1");
		Assert.Equal(0, menu.currentStage);
		// On Android, Escape acts as back. The first Escape closes the menu (stage -1), and the
		// next one goes to the Title scene. Dispose resets the platform.
		Application.platform = RuntimePlatform.Android;
		play.Run("key Escape", "wait 1");
		Assert.Equal(-1, menu.currentStage);
		Assert.DoesNotContain("Application.LoadLevel", play.Output);
		play.Run("key Escape");
		Assert.Contains("Application.LoadLevel: Title", play.Output);
	}

	[Fact]
	public void J08_TheBicycleLevelsUpWhenItsPriceIsPaid()
	{
		// Leveling up costs 300 W: 1000 - 300 = 700. The new level sets the hero's output to 10.
		using var play = new Play(Play.Save(1000));
		play.Run(OpenMenu, "wait 1", "send MainMenu OnTapBtnMenuSelect 0", "wait 1");
		Assert.Equal("名前:ノーマルバイク", play.Get<Text>("BicycleName").text);
		Assert.Equal("次のレベルまで:300W", play.Get<Text>("BicycleEXP").text);
		Assert.True(play.Get<Button>("BicycleLevelUpButton").interactable);
		play.Run("send BicycleMenu OnTapBtnLevelUP");
		Assert.Equal(700, play.State.JapanVoltage);
		Assert.Equal("LV:2", play.Get<Text>("BicycleLevel").text);
		Assert.Equal("発電量:10W", play.Get<Text>("BicycleVoltage").text);
		Assert.Equal(10, play.Get<Hero>("Hero").Voltage);
	}

	[Fact]
	public void J09_ASupportLevelsUpFromItsDetailPageAndItsAreaTakesTheNewVoltage()
	{
		// Character 0 placed in area 0 with life 100 and a load time of now, so nothing is earned
		// for time away.
		string area = "Area0,0,100," + DateTime.Now.Ticks;
		using var play = new Play(Play.Save(5000, lines: area));
		play.Run(OpenMenu, "wait 1", "send MainMenu OnTapBtnMenuSelect 1", "wait 1", "send SupportMenu OnTapBtnSupportSelect 0", "wait 1");
		Assert.Equal(2, play.Get<MenuManager>("MenuManager").currentStage);
		Assert.Equal("名前:エレクトリックハムスター", play.Get<Text>("SupportDetailName").text);
		Assert.Equal("次のレベルまで:798W", play.Get<Text>("SupportDetailEXP").text);
		play.Run("send SupportDetailMenu OnTapBtnLevelUP");
		Assert.Equal(2, play.Get<SupportState>("SupportState0").Level);
		Assert.Equal("レベル:2", play.Get<Text>("SupportDetailLevel").text);
		Assert.Equal(4, play.Get<SupportArea>("SupportArea0").voltage);
		// The range allows one 2 W generation from the hamster during the waits.
		Assert.InRange(play.State.JapanVoltage, 5000 - 798, 5000 - 798 + 2); // the hamster earns 2 W meanwhile
	}

	[Fact]
	public void J10_AchievementsShowTheirPercentAndTheDetailOfAnUnlockedArea()
	{
		// Stage 8 must show 22%, unlock achievement icon 1 and keep icon 2 hidden.
		using var play = new Play(Play.Save(40000, stage: 8));
		play.Run(OpenMenu, "wait 1", "send MainMenu OnTapBtnMenuSelect 2", "wait 1");
		Assert.Equal("22%", play.Get<Text>("AchievementPercent").text);
		Assert.True(play.Active("AchievementIcon1"));
		Assert.False(play.Active("AchievementIcon2"));
		// Tapping icon 1 must show only image 1 and the detail text at index 1.
		play.Run("send AchievementIcon1 OnIconTap", "wait 1");
		Assert.True(play.Active("AchievementDetailMenu"));
		Assert.True(play.Active("AchievementImage1"));
		Assert.False(play.Active("AchievementImage0"));
		Assert.Equal(DefineAchievement.AchievmentDitailText[1], play.Get<Text>("AchievementDetailInfo").text);
	}

	[Fact]
	public void J11_TheRecordsPageShowsTheCountsAndHidesWhatIsLocked()
	{
		using var play = new Play();
		play.Run("send Hero OnTapHero", "send Hero OnTapHero", OpenMenu, "wait 1", "send MainMenu OnTapBtnMenuSelect 3", "wait 1");
		Assert.Equal("10W", play.Get<Text>("DataLine0Data").text);
		Assert.Equal("2回", play.Get<Text>("DataLine1Data").text);
		Assert.Equal("Eハムスターが生み出した総電力生産量", play.Get<Text>("DataLine4Title").text);
		Assert.Equal("?????が生み出した総電力生産量", play.Get<Text>("DataLine5Title").text);
		Assert.True(play.Active("DataLine14"));
		Assert.False(play.Active("DataLine15"));
	}

	[Fact]
	public void J12_TheUFOBringsAFeverAndATapOnItGivesVoltage()
	{
		using var play = new Play();
		// The UFO interval is shortened so it arrives within the first second, and the fever is
		// over within six more.
		play.Get<UFO>("UFO").IntervalTime = 0.1f;
		play.Run("wait 1");
		Assert.True(play.Active("FeverImage"));
		Assert.Contains("Sound AudioSE: UFO", play.Output);
		play.Run("wait 6");
		Assert.False(play.Active("FeverImage"));
		// One tap on the UFO at 0 V gives 50 V, matching the first row that RuleTests checks.
		play.Run("send UFO OnTapUFO");
		Assert.Equal(50, play.State.JapanVoltage);
		Assert.Equal(1, play.State.TotalUFOTapNum);
	}

	[Fact]
	public void J13_ThePowerUpBallDoublesHeroAndSupportsForTwentySeconds()
	{
		using var play = new Play();
		// The power-up interval is shortened so the ball appears within a second.
		play.Get<PowerUp>("PowerUp").IntervalTime = 0.1f;
		play.Run("wait 1");
		Assert.True(play.Get<Image>("Button").enabled);
		// While powered up, a tap gives 10 instead of 5. After 21 s the boost has ended, so the
		// next tap adds 5, for a total of 15.
		play.Run("send PowerUp AddPower", "send Hero OnTapHero");
		Assert.Equal(10, play.State.JapanVoltage);
		Assert.Equal(1, play.State.TotalPowerTapNum);
		Assert.True(play.Get<SupportArea>("SupportArea0").PowerUpState);
		Assert.Contains("Sound AudioPowerUp: play", play.Output);
		play.Run("wait 21", "send Hero OnTapHero");
		Assert.Equal(15, play.State.JapanVoltage);
		Assert.False(play.Get<SupportArea>("SupportArea0").PowerUpState);
		Assert.Contains("Sound AudioBGM: play", play.Output);
	}

	[Fact]
	public void J14_TheVolumeSliderSetsTheVolumeAndItIsKept()
	{
		using var play = new Play();
		play.Run("send MenuManager OnMenuOpenBtnTap");
		// Opening the menu must play the decision sound exactly once.
		Assert.Single(play.Output.Split('\n'), line => line == "Sound AudioSE: Decision");
		// The command's text argument "0.25" is converted to the float the method takes.
		// OnChangeSlider then applies it to the BGM source and the saved volume.
		play.Run("send BGM SetVolume 0.25", "send BGM OnChangeSlider");
		Assert.Equal(0.25f, play.Get<AudioSource>("AudioBGM").volume);
		Assert.Equal(0.25f, play.State.SoundVolume[GameState.BGMVolume]);
		// Restart quits, which saves, then starts on the same save. The BGM slider comes back at
		// 0.25, and SE keeps its default of 1.
		play.Restart();
		Assert.Equal(0.25f, play.Get<Slider>("BGM").value);
		Assert.Equal(1f, play.Get<Slider>("SE").value);
	}

	[Fact]
	public void J15_TheTickerShowsAMessageForTheStage()
	{
		using var play = new Play();
		play.Run("wait 6");
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "CSV", "Message");
		// Lines starting "0," are stage-0 messages. The text after that prefix must match what the
		// ticker shows.
		var messages = File.ReadAllLines(Path.Combine(folder, "japanmessage.csv")).Concat(File.ReadAllLines(Path.Combine(folder, "Common.csv")))
			.Where(line => line.StartsWith("0,")).Select(line => line.Substring(2));
		Assert.Contains(play.Get<Text>("InfoText").text, messages);
	}

	[Fact]
	public void J16_ThePopupSharesTheAchievementWithTheTotals()
	{
		using var play = new Play(Play.Save(9999, stage: 3));
		// Share buttons 0, 1 and 2 each send the game name. The native share also carries the
		// totals: 5 W and one tap.
		play.Run("send Hero OnTapHero", "wait 0.1", "send PopUpManager OnTapSNSBtn 0", "send PopUpManager OnTapSNSBtn 1", "send PopUpManager OnTapSNSBtn 2");
		Assert.Contains("SocialConnector.Share: エレクトリックヒーローズ、電気を作って日本を明るくしよう！\u3000生産電力5W\u3000タップ数1回北海道エリア制覇！！", play.Output);
		Assert.Contains("Application.OpenURL: http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL("エレクトリックヒーローズ"), play.Output);
		Assert.Contains("Application.OpenURL: http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("エレクトリックヒーローズ"), play.Output);
	}

	[Fact]
	public void J17_AdsShowTheirIconsTheInterstitialAndTheCoffeeBreak()
	{
		using var play = new Play();
		Assert.Contains("nend icon NendIconV: shown", play.Output);
		// The interstitial delay is shortened so leaving the menu shows one. A new one is already
		// loaded after it closes.
		play.Get<AdMobManager>("AdMobManager").InterstitialTime = 0.1f;
		play.Run(OpenMenu, "wait 1");
		Assert.Contains("nend icon NendIconH: layout HORIZONTAL", play.Output);
		play.Run("send MenuManager OnMenuBackBtnTap");
		Assert.Contains("AdMob interstitial YOUR_INTERSTITIAL_AD_UNIT_ID: shown", play.Output);
		Assert.True(play.Get<AdMobManager>("AdMobManager").interstitial.IsLoaded());
		// "pause" sends OnApplicationPause, which must reach the coffee-break plugin as a pause
		// call.
		play.Run("send AdcropsManager OnTapCoffeeBreak", "pause");
		Assert.Contains("AndroidJavaClass net.adcrops.adcropsmultidemounity.MainActivity.adcrops()", play.Output);
		Assert.Contains("Google Analytics event: Button / Push / CoffeeBreak", play.Output);
		Assert.Contains("AndroidJavaClass net.adcrops.adcropsmultidemounity.MainActivity.adcOnPause()", play.Output);
	}

	[Fact]
	public void J18_TheEvilUFODrainsJapanAndTheEndingStartsTheNextRound()
	{
		// The save is one tap from the top of the final stage, with six supports released.
		using var play = new Play(Play.Save(999999999999998, stage: 36, supportStage: 6));
		play.Run("send Hero OnTapHero", "wait 1");
		Assert.True(play.Active("Evil_UFO"));
		Assert.False(play.Active("MenuCanvas"));
		// Each StopUFO drains one area, from area 8 down to 0. The balance must land just below
		// that area's threshold from DefineAchievement, and at 1 after the last area.
		for (int area = 8; area >= 0; area--) {
			play.Run("send Evil_UFO StopUFO", "wait 1");
			Assert.Equal(area == 0 ? 1 : DefineAchievement.AchievmentReleasVoltage[3] * DefineAchievement.Personality[area, 0] - 1, play.State.JapanVoltage);
		}
		// After the drain, a tap adds nothing, so the counting has stopped.
		play.Run("send Hero OnTapHero");
		Assert.Equal(1, play.State.JapanVoltage);
		// The ending starts the next round: round 1, a seventh support, and a save whose voltage
		// field is 0.
		play.Run("send Evil_UFO PopEndingWindow", "wait 1");
		Assert.True(play.Active("Ending_Pop_UFO"));
		Assert.Equal(1, play.State.Round);
		Assert.Equal(7, play.State.SupportStage);
		Assert.StartsWith("GameState,0 0,0,", File.ReadAllText(play.SavePath));
		// The first Continue shows the new support. The second returns to the Title scene.
		play.Run("send EndingManager Continue");
		Assert.True(play.Active("Ending_Pop_Support"));
		Assert.True(play.Active("EndingSprinter"));
		play.Run("send EndingManager Continue");
		Assert.Contains("Application.LoadLevel: Title", play.Output);
	}

	[Fact]
	public void J19_ProgressIsKeptAndAPlacedSupportEarnsForTheTimeAway()
	{
		using (var play = new Play()) {
			// Sixty-one seconds of play must be kept, along with the voltage and tap count, across
			// a restart.
			play.Run("send Hero OnTapHero", "wait 61");
			play.Restart();
			Assert.Equal(5, play.State.JapanVoltage);
			Assert.Equal(1, play.State.TotalHeroTapNum);
			Assert.Equal(1, play.State.TotalPlayTime[1]);
		}
		// Placed 30 s before start with life 100: 30 / 3 = 10 generations × 2 = 20 W earned while
		// away, and about 70 life left.
		string area = "Area2,0,100," + DateTime.Now.AddSeconds(-30).Ticks;
		using (var play = new Play(Play.Save(0, lines: area))) {
			Assert.Equal(20, play.State.JapanVoltage);
			Assert.Equal(20, play.Get<SupportState>("SupportState0").TotalVoltage);
			Assert.InRange(play.Get<SupportArea>("SupportArea2").life, 69, 70);
		}
	}

	[Fact]
	public void J20_TheDebugButtonMultipliesTheVoltageUpToTenThousand()
	{
		using var play = new Play();
		// One debug tap multiplies output by ten: 5 × 10 = 50. Four taps reach 10000, and a fifth
		// wraps back to 1.
		play.Run("send DebugBtn OnTapDebugBtn", "send Hero OnTapHero");
		Assert.Equal("デバッグ 電気10倍", play.Get<Text>("DebugBtn").text);
		Assert.Equal(50, play.State.JapanVoltage);
		play.Run("send DebugBtn OnTapDebugBtn", "send DebugBtn OnTapDebugBtn", "send DebugBtn OnTapDebugBtn");
		Assert.Equal(10000, play.State.DebugNum);
		play.Run("send DebugBtn OnTapDebugBtn");
		Assert.Equal(1, play.State.DebugNum);
	}

	[Fact]
	public void J21_TheCameraKeepsTheGameAspect()
	{
		// For 768x1024, width = (640/1136) / (768/1024) = 0.5634 / 0.75 ≈ 0.7512, centred with
		// equal margins. The finally block restores 640x1136 for the other tests.
		Screen.width = 768;
		Screen.height = 1024;
		try {
			using var play = new Play();
			var rect = play.Get<Camera>("MainCamera").rect;
			Assert.Equal(0.7512f, rect.width, 3);
			Assert.Equal((1 - rect.width) / 2, rect.x, 3);
		} finally {
			Screen.width = 640;
			Screen.height = 1136;
		}
	}
}
