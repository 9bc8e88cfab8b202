/*
 * Checks the single rules that the job scenarios rely on: stage and support release, round
 * handling, CSV round trips, payment limits, placement limits, and number display. Most facts
 * drive a Play scene with commands. Others call component methods directly or read a private field
 * by reflection. Seeded saves from Play.Save fix the starting voltage, stage and areas so each
 * threshold can be approached from just below or above.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on, grouped by the part that keeps them.
public class RuleTests
{
	[Fact]
	public void CheckVoltage_ChainsStagesInsideAnAreaButNotAcrossIt()
	{
		// At 30000, the first tap chains from stage 0 only up to stage 4. The next tap is needed
		// to pass stage 5, at the area boundary.
		using var play = new Play(Play.Save(30000));
		play.Run("send Hero OnTapHero");
		Assert.Equal(4, play.State.JapanStage);
		play.Run("send Hero OnTapHero");
		Assert.Equal(5, play.State.JapanStage);
	}

	[Fact]
	public void CheckVoltage_ReleasesOneSupportATapAndOnlyAboveItsThreshold()
	{
		// 11195 + 5 = 11200 lands exactly on the threshold and must not release a support.
		using (var play = new Play(Play.Save(11195))) {
			play.Run("send Hero OnTapHero");
			Assert.Equal(0, play.State.SupportStage);
		}
		// Even far above every early threshold, four taps must end at SupportStage 3, not jump
		// further.
		using (var play = new Play(Play.Save(10000000))) {
			play.Run("send Hero OnTapHero", "send Hero OnTapHero", "send Hero OnTapHero", "send Hero OnTapHero");
			Assert.Equal(3, play.State.SupportStage);
		}
	}

	[Fact]
	public void CheckVoltage_ShowsAreaAchievementsInTheFirstRoundOnly()
	{
		// In round 1 the stage still advances, but no area popup appears.
		using var play = new Play(Play.Save(9999, stage: 3, round: 1));
		play.Run("send Hero OnTapHero");
		Assert.Equal(4, play.State.JapanStage);
		Assert.False(play.Active("PopUp"));
	}

	[Fact]
	public void CheckVoltage_StartsTheEvilUFOOnceAndOnlyAfterTheLastStage()
	{
		// Reaching stage 36 on this tap must not yet start the Evil UFO.
		using (var play = new Play(Play.Save(999999999999998, stage: 35))) {
			play.Run("send Hero OnTapHero", "wait 1");
			Assert.Equal(36, play.State.JapanStage);
			Assert.False(play.Active("Evil_UFO"));
		}
		// Already at stage 36, a tap starts it. Adding voltage again must not repeat the stop
		// sound, and counting stays stopped.
		using (var play = new Play(Play.Save(999999999999998, stage: 36))) {
			play.Run("send Hero OnTapHero");
			play.State.AddVoltage(1);
			play.Run("wait 0.1");
			Assert.Single(play.Output.Split('\n'), line => line == "Sound AudioPowerUp: stop");
			Assert.True(play.Get<ElectricManager>("ElectricManager").IsCountStop);
		}
	}

	[Fact]
	public void Save_EachObjectTakesBackItsOwnLineAndADefaultForAnyOther()
	{
		using var play = new Play();
		var state = play.State;
		state.JapanVoltage = 123;
		state.Round = 2;
		state.BestPlayTime[1] = 42;
		state.SoundVolume[GameState.SEVolume] = 0.5f;
		// A full export and import must restore every field.
		string line = state.ExportCSV();
		state.SetDefault();
		state.ImportCSV(line);
		Assert.Equal(new object[] { 123L, 2, 42, 0.5f }, new object[] { state.JapanVoltage, state.Round, state.BestPlayTime[1], state.SoundVolume[1] });
		// A line with another owner's prefix makes GameState fall back to its defaults.
		state.ImportCSV("Hero,12");
		Assert.Equal(0, state.JapanVoltage);
		Assert.Equal(1f, state.SoundVolume[GameState.BGMVolume]);

		var hero = play.Get<HeroState>("HeroState");
		hero.CSVImport("Hero,25");
		Assert.Equal("Hero,25", hero.CSVExport());
		Assert.Equal(DefineHero.BicycleName[2], hero.Name);
		// A Hero line with no level resets the level to 1.
		hero.CSVImport("Hero");
		Assert.Equal(1, hero.Level);

		var support = play.Get<SupportState>("SupportState3");
		support.CSVImport("エレクトリックシープ,3,4,900");
		Assert.Equal("エレクトリックシープ,3,4,900", support.CSVExport());
		// A saved level of 0 is read as level 1.
		support.CSVImport("エレクトリックシープ,3,0,900");
		Assert.Equal(1, support.Level);
		support.CSVImport("エレクトリックシープ,3");
		Assert.Equal(0, support.TotalVoltage);

		var area = play.Get<SupportArea>("SupportArea1");
		// Life is read as a fractional number and the load time as a long. A line with only two
		// fields empties the area.
		area.CSVImport("Area1,5,40.5,1234");
		Assert.Equal(new object[] { 5, 40.5, 1234L }, new object[] { area.characterId, area.life, area.LoadTime });
		area.CSVImport("Area1,5");
		Assert.Equal(-1, area.characterId);
	}

	[Fact]
	public void PayVoltage_PaysWhatIsThereAndRefusesMore()
	{
		// 299 is below the 300 W price, so the button is disabled and the level-up is refused.
		// PayVoltage(299) is still accepted, and the balance drops to 0 only after a frame.
		using (var play = new Play(Play.Save(299))) {
			play.Run("send MenuManager OnMenuOpenBtnTap", "wait 1", "send MainMenu OnTapBtnMenuSelect 0", "wait 1");
			Assert.False(play.Get<Button>("BicycleLevelUpButton").interactable);
			play.Run("send BicycleMenu OnTapBtnLevelUP");
			Assert.Equal(1, play.Get<HeroState>("HeroState").Level);
			Assert.Equal(299, play.State.JapanVoltage);
			Assert.True(DataManager.Instance().PayVoltage(299));
			play.Run("wait 0.1");
			Assert.Equal(0, play.State.JapanVoltage);
		}
		// At hero level 30 the price reads MAX and the button stays disabled.
		using (var play = new Play(Play.Save(999999, lines: "Hero,30"))) {
			play.Run("send MenuManager OnMenuOpenBtnTap", "wait 1", "send MainMenu OnTapBtnMenuSelect 0", "wait 1");
			Assert.False(play.Get<Button>("BicycleLevelUpButton").interactable);
			Assert.Equal("次のレベルまで:MAX", play.Get<Text>("BicycleEXP").text);
		}
	}

	[Fact]
	public void Rounds_TheBestTimeIsTheFastestClearAndEachRoundReleasesItsSupport()
	{
		using var play = new Play();
		var state = play.State;
		// The first clear time, 50, becomes the best. 70 does not replace it, and 30 does.
		state.RoundPlayTime[1] = 50;
		state.UpdateBestTime();
		state.RoundDataSet();
		// Each RoundDataSet advances the round and releases the next support (7, then 8) and
		// clears the round time.
		Assert.Equal(new[] { 1, 7, 50, 0 }, new[] { state.Round, state.SupportStage, state.BestPlayTime[1], state.RoundPlayTime[1] });
		state.RoundPlayTime[1] = 70;
		state.UpdateBestTime();
		Assert.Equal(50, state.BestPlayTime[1]);
		state.RoundPlayTime[1] = 30;
		state.UpdateBestTime();
		state.RoundDataSet();
		Assert.Equal(new[] { 2, 8, 30 }, new[] { state.Round, state.SupportStage, state.BestPlayTime[1] });
		state.RoundDataSet();
		Assert.Equal(3, state.Round);
	}

	[Fact]
	public void SupportSetMenu_RefusesASupportAlreadyPlacedButNotTheHamster()
	{
		long now = DateTime.Now.Ticks;
		// Areas 0 and 1 already hold characters 0 and 1, so area 2 refuses character 1 but accepts
		// the hamster (0).
		using var play = new Play(Play.Save(0, supportStage: 1, lines: new[] { "Area0,0,100," + now, "Area1,1,100," + now }));
		play.Run("send MenuManager OnSupportIconTap 2", "wait 1");
		Assert.True(play.Active("SupportBtn1Busy"));
		Assert.False(play.Active("SupportBtn0Busy"));
		play.Run("send SupportSetMenu SelectCharacter 1");
		Assert.Equal(-1, play.Get<SupportArea>("SupportArea2").characterId);
		play.Run("send SupportSetMenu SelectCharacter 0");
		Assert.Equal(0, play.Get<SupportArea>("SupportArea2").characterId);
	}

	[Fact]
	public void MessageManager_HasAMessageForEveryStageAndRound()
	{
		using var play = new Play();
		// messageList is private and is read by reflection. It must hold 39 lists, none of them
		// empty.
		var lists = (IList[])typeof(MessageManager).GetField("messageList", BindingFlags.Instance | BindingFlags.NonPublic)
			.GetValue(play.Get<MessageManager>("MessageManager"));
		Assert.Equal(39, lists.Length);
		Assert.All(lists, list => Assert.NotEmpty(list));
	}

	[Fact]
	public void VoltageText_ShowsUpToFourDigitsWithTheirUnit()
	{
		using var play = new Play();
		var text = play.Get<VoltageText>("UFOVoltageText");
		string Shown() => string.Concat(text.Numbers.Where(n => n.gameObject.activeSelf).Select(n => n.sprite.name));
		// 1234 fits in four digits. 123456 / 10^4 = 12 shows as 12万. 1234567890123 / 10^12 = 1
		// shows as 1兆.
		text.generateVoltage(1234);
		Assert.Equal("1234V", Shown());
		text.generateVoltage(123456);
		Assert.Equal("12万V", Shown());
		text.generateVoltage(1234567890123);
		Assert.Equal("1兆V", Shown());
	}

	[Fact]
	public void RollNumberManager_HoldsTheHighestVoltageInItsFifteenDigits()
	{
		// The highest 15-digit voltage must show nine in every slot.
		using var play = new Play(Play.Save(999999999999999));
		play.Run("wait 2");
		Assert.All(play.Get<RollNumberManager>("RollNumberManager").rollNumbers, digit => Assert.Equal(9, digit.currentNumber));
	}

	[Fact]
	public void AreaEnergy_AllAreasLitTurnsTheParticlesUp()
	{
		// With every area lit, every particle gravityModifier must be -3.
		using var play = new Play(Play.Save(300000000000000));
		play.Run("wait 2");
		Assert.All(play.Get<ElectricManager>("ElectricManager").AreaEnergys, area => Assert.Equal(-3f, area.particle.gravityModifier));
	}

	[Fact]
	public void ReturnCharacterSet_ASupportWhoseLifeEndedAwayEarnsForItsLifeOnly()
	{
		// Life 6 but away 60 s: only 6 / 3 = 2 generations × 2 = 4 W are earned, then the area is
		// emptied.
		string area = "Area0,0,6," + DateTime.Now.AddSeconds(-60).Ticks;
		using var play = new Play(Play.Save(0, lines: area));
		Assert.Equal(4, play.State.JapanVoltage);
		Assert.Equal(-1, play.Get<SupportArea>("SupportArea0").characterId);
	}

	[Fact]
	public void UFO_GivesTheVoltageOfTheStageTableUpToItsLastRow()
	{
		// At 0 V the UFO gives 50. Far past the last stage it stays at the table's last row,
		// 20000000000.
		using (var play = new Play(Play.Save(0))) {
			Assert.Equal(50, play.Get<UFO>("UFO").GetUFOVoltage());
		}
		using (var play = new Play(Play.Save(900000000000000))) {
			Assert.Equal(20000000000, play.Get<UFO>("UFO").GetUFOVoltage());
		}
	}
}
