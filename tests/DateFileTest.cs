using Xunit;

/// <summary>
/// The technique and craft calls of DateFile on the shipped data. Main actor 10001 has core 101 equipped
/// at comprehension 9 and hard deviation, so power table row 1 applies to its other techniques.
/// </summary>
public class DateFileTest
{
	private readonly DateFile date;
	public DateFileTest()
	{
		Host.BuildScene();
		date = DateFile.instance;
	}
	[Fact]
	public void ChangeActorGongFaTeachesAndScoresOnlyTheFirstTime()
	{
		date.ChangeActorGongFa(10001, 102, 40, 3, 1);
		Assert.Equal(new[] { 25, 3, 1 }, date.actorGongFas[10001][102]);
		Assert.Equal(200, date.actorScore[301]);
		date.ChangeActorGongFa(10001, 102, 0, 20, -5);
		Assert.Equal(new[] { 25, 10, 0 }, date.actorGongFas[10001][102]);
		Assert.Equal(200, date.actorScore[301]);
	}
	[Fact]
	public void LevelsRiseInStepsOf25ForTheMainActorOnly()
	{
		date.ChangeActorGongFa(10001, 101, 30, 0, 0);
		Assert.Equal(75, date.GetGongFaLevel(10001, 101)[0]);
		date.ChangeActorGongFa(10001, 101, 30, 0, 0, false);
		Assert.Equal(100, date.GetGongFaLevel(10001, 101)[0]);
		date.ChangeActorGongFa(10003, 101, 60, 0, 0);
		Assert.Equal(60, date.GetGongFaLevel(10003, 101)[0]);
		date.ChangeMianSkill(1, 30, 0);
		Assert.Equal(50, date.GetSkillLevel(1));
		date.ChangeMianSkill(1, 80, 0, false);
		Assert.Equal(100, date.GetSkillLevel(1));
	}
	[Fact]
	public void ChangeMianSkillTeachesAndScoresACraft()
	{
		date.ChangeMianSkill(4, 40, 12);
		Assert.Equal(new[] { 25, 10 }, date.actorSkills[4]);
		Assert.Equal(100, date.actorScore[201]);
	}
	[Fact]
	public void TechniqueLevelsCountStudiedPagesAndDefaults()
	{
		Assert.Equal(9, date.GetGongFaFLevel(10001, 101));
		Assert.Equal(6, date.GetGongFaFLevel(10002, 102));
		Assert.Equal(10, date.GetGongFaFLevel(0, 101));
		Assert.Same(date.DEFAULT_GONG_FA_LEVEL_DATE, date.GetGongFaLevel(0, 101));
		Assert.Same(date.DEFAULT_GONG_FA_LEVEL_DATE2, date.GetGongFaLevel(10001, 102));
	}
	[Fact]
	public void TheEquippedCoreFlipsTheDeviationOfMatchingTechniques()
	{
		// 202 is soft by its own comprehension and 401 hard; row 1 turns type 2 hard and type 3 soft.
		Assert.Equal(0, date.GetGongFaFTyp(10001, 202));
		Assert.Equal(1, date.GetGongFaFTyp(10001, 401));
		date.actorEquipGongFas[10001][0][0] = 0;
		Assert.Equal(1, date.GetGongFaFTyp(10001, 202));
		Assert.Equal(0, date.GetGongFaFTyp(10001, 401));
	}
	[Fact]
	public void CraftLevelsCountPagesFamiliesAndFood()
	{
		Assert.Equal(30, date.GetSkillLevel(1));
		Assert.Equal(7, date.GetSkillFLevel(1));
		Assert.Equal(0, date.GetSkillFLevel(5));
		// 7 x 1 + 10 x 2 + 2 x 3 over the three learned crafts of family 0.
		Assert.Equal(33, date.GetFamilySkillLevel(0));
		Assert.Equal(3, date.GetFamilySkillLevel(0, true));
		StorySystem.instance.useFoodId = 1;
		Assert.Equal(43, date.GetFamilySkillLevel(0));
	}
	[Fact]
	public void GetFamilyGongFaLevelSumsTheStrongestOfEachTier()
	{
		// 201 (tier 3): 5 x 1.5 rounds to 8; 202 (tier 2): 4 x 1.0.
		Assert.Equal(12, date.GetFamilyGongFaLevel(10001, 1));
		Assert.Equal(2, date.GetFamilyGongFaLevel(10001, 1, true));
		date.ChangeActorGongFa(10001, 301, 0, 0, 0);
		date.gongFaDate[301][1] = "1";
		date.gongFaDate[301][2] = "3";
		Assert.Equal(4 + 12, date.GetFamilyGongFaLevel(10001, 1));
		Assert.Equal(3, date.GetFamilyGongFaLevel(10001, 1, true));
	}
	[Fact]
	public void TechniquePowerFollowsTheCoreQiAndTheActor()
	{
		// Base 100, +20 qi type 1, +10 and +15 from row 1, +10 from two related actors of wide fame,
		// +6 from features 1 and 3.
		Assert.Equal(161, date.GetGongFaBasePower(10001, 201));
		// Band 50 x (150 - 5 - 10) / 500 rounds to 14, times 5.
		Assert.Equal(70, date.GetGongFaNeedValue(10001, 201, 40, 1, 1f));
		Assert.Equal(142, date.GetGongFaMaxUsePower(10001, 201));
		// (72 for entry 61, 114 for entry 501) / 2.
		Assert.Equal(93, date.GetGongFaUsePower(10001, 201));
		Assert.Equal(24, date.GetGongFaUseNeed(10001, 201));
		Assert.Equal(150 + 161 + 93 + 40 + 125, date.GetGongFaBaseScore(10001, 201));
		Assert.Equal(100, date.GetGongFaBasePower(0, 201));
		// Entry 202 of row 1 adds one step of 5 for entry 4 at 30.
		date.gongFaFPowerDate[1][202] = "5";
		date.actorsDate[10001][4] = "30";
		Assert.Equal(166, date.GetGongFaBasePower(10001, 201));
	}
	[Fact]
	public void TheCacheGivesTheComputedValueUntilStopped()
	{
		date.calcAICache = true;
		Assert.Equal(1, date.GetActorQiTyp(10001));
		// Type 1 falls to 100 levels and type 2 rises to 125; each change drops the cached type.
		date.ChangeActorGongFa(10001, 301, -100, 0, 0);
		date.ChangeActorGongFa(10001, 102, 100, 0, 0, false);
		Assert.Equal(2, date.GetActorQiTyp(10001));
		date.StartCalcCache();
		int score = date.GetGongFaBaseScore(10001, 201);
		date.actorGongFas[10001][201][0] = 100;
		Assert.Equal(score, date.GetGongFaBaseScore(10001, 201));
		date.StopCalcCache();
		Assert.NotEqual(score, date.GetGongFaBaseScore(10001, 201));
	}
	[Fact]
	public void SetActorEquipGongFaChoosesForAnotherActor()
	{
		date.SetActorEquipGongFa(10002, true, true);
		var equip = date.GetActorEquipGongFa(10002);
		Assert.Equal(new[] { 102, 103, 0, 0 }, equip[0]);
		Assert.Equal(new[] { 202, 201 }, equip[1][0..2]);
		Assert.Equal(new[] { 301, 401, 501 }, new[] { equip[2][0], equip[3][0], equip[4][0] });
		Assert.Equal("5", date.actorsDate[10002][301]);
		Assert.Equal("6", date.actorsDate[10002][305]);
		Assert.Equal("25", date.actorsDate[10002][36]);
		Assert.NotEqual("0", date.actorsDate[10002][993]);
		date.SetActorEquipGongFa(10001, true, false);
		Assert.Equal(new[] { 101, 0, 0, 0 }, date.GetActorEquipGongFa(10001)[0]);
	}
	[Fact]
	public void SetActorBattlePowerScoresAndCutsByPoisonAndLostHealth()
	{
		date.actorsDate[10001][11] = "0";
		date.actorsDate[10001][12] = "0";
		date.actorsDate[10001][41] = "0";
		date.SetActorBattlePower(10001);
		int full = int.Parse(date.actorsDate[10001][993]);
		// The average special damage of group 1: 300 x 93 / 100 and 200 x 102 / 100.
		Assert.Equal((279 + 204) / 2, int.Parse(date.actorsDate[10001][994]));
		date.actorsDate[10001][41] = "60";
		date.actorsDate[10001][11] = "30";
		date.SetActorBattlePower(10001);
		Assert.Equal(full * 90 / 100 * 90 / 100, int.Parse(date.actorsDate[10001][993]));
	}
}
