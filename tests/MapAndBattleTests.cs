/*
 * Tests for the field map and its battles: how walking drains the battle limit, the rare zone,
 * wins and losses, the boss, the exit to the Mugen tower, one-time pickups and NPCs, the level
 * curve, the damage formula, fleeing and reviving, drops, and the last day. Each test drives the
 * game with tap, click and wait lines, then checks the screen text and Save. WalkToBattle walks
 * until a battle opens, and Fight waits until one ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

public class MapAndBattleTests : GameTest
{
    /// <summary>Starts the fight and waits until it is won or lost.</summary>
    string Fight()
    {
        var sb = new StringBuilder(Play("click battleStartButton"));
        // This allows up to 300 waits of 0.1 seconds, about 30 seconds. The fight has ended once a
        // WinCloseButton or LoseCloseButton is listed.
        for (int i = 0; i < 300 && !sb.ToString().Contains("CloseButton]"); i++) sb.Append(Play("wait 0.1"));
        return sb.ToString();
    }

    [Fact]
    public void WalkingDrainsTheBattleLimitAndHoldingATouchDrainsItFourTimesFaster()
    {
        Enter();
        float start = Save.heroSaveData.battleLimit;
        Assert.Contains("hero at (3.00, 0.00)", Play("tap 3 0", "wait 1"));
        // The tap frame holds (0.8), then 32 walking frames drain 0.2 each until the hero is within 0.12.
        Assert.Equal(7.2f, start - Save.heroSaveData.battleLimit, 3);
        float walked = Save.heroSaveData.battleLimit;
        // Five one-frame holds where the hero stands drain 0.8 each; standing drains nothing.
        Play("tap 3 0", "tap 3 0", "tap 3 0", "tap 3 0", "tap 3 0", "wait 1");
        Assert.Equal(4f, walked - Save.heroSaveData.battleLimit, 3);
    }

    [Fact]
    public void EnteringTheRareZoneSetsItsLevelAndRangeAndShowsTheDangerPanelAndTheRareEnemy()
    {
        Launch(3); // Zone 2 rolls rare with an alert of 89%, and its rare enemy comes.
        Assert.Contains("rareText: 超稀有警报发布中 89%", Enter());
        string shown = Play("tap 12 0", "wait 3");
        Assert.Contains("tekiseiLevelText: 推荐Lv.30", shown);
        Assert.Contains("<dangerPanel>", shown);
        // The tuple checks the zone's level and both enemy count bounds in one assertion.
        Assert.Equal((30, 1, 2), (Save.nowEnemyLevel, Save.minSelectEnemyNum, Save.maxSelectEnemyNum));
        Assert.Contains("- <dangerPanel>", Play("click DangerCloseButton"));
        shown = WalkToBattle(12);
        Assert.Contains("Lv.30的敌人出现了", shown);
        Assert.Contains("gekirareText: 超稀有！！！", shown);
        Assert.Contains("hpText: HP 300/300", shown);
    }

    [Fact]
    public void AWonBattleGivesExpGoldAndALevelThenClosingReturnsToTheMap()
    {
        // 11 + 6 exp from the win makes 17, exactly the level 2 threshold, so one level is gained
        // and the best level becomes 2.
        Restart(s => s.heroSaveData.totalExp = 11);
        WalkToBattle();
        string shown = Fight();
        Assert.Contains("经验值6入手了，<color=orange>1Lv</color>提升了！！", shown);
        Assert.Contains("金钱<color=orange>5</color>入手了！！ / 剩余寿命<color=red>9</color>日。", shown);
        Assert.Contains("levelText: Lv.2", shown);
        Assert.Contains("goldText: 5G", shown);
        Assert.Equal((17L, 5L, 2), (Save.heroSaveData.totalExp, Save.moneyData.gold, Save.playerSaveData.maxLevel));
        Assert.Equal(0, Save.moneyData.crystal);
        // Tapping after the close shows that map movement works again and no battle panel comes
        // back.
        shown = Play("click WinCloseButton", "wait 1", "tap 0 -2", "wait 1");
        Assert.Contains("- <battlePanel>", shown);
        Assert.Contains("battleLimitText: 遇敌 99", shown);
        Assert.Contains("hero at (0.00, -2.00)", shown);
        Assert.DoesNotContain("<gameEndPanel>", shown);
    }

    [Fact]
    public void TouchingTheBossStartsABossBattleWhoseWinRemovesItAndAddsDays()
    {
        Enter();
        // The hero walks to 6, 0 and then up to the boss at 6, 6.
        Assert.Contains("强敌出现了！！！", Play("tap 6 0", "wait 2", "tap 6 6", "wait 2"));
        // 10 days, one for the battle, three from the boss.
        Assert.Contains("剩余寿命<color=red>12</color>日", Fight());
        // This marks the first floor's boss as beaten and counts one boss win.
        Assert.Equal((1, 1), (Save.bossGekihaList[0], Save.heroSaveData.bossCount));
        // Walking away and back to 6, 6 starts no battle, because the boss has been removed.
        string shown = Play("click WinCloseButton", "wait 1", "tap 6 3", "wait 1", "tap 6 6", "wait 1");
        Assert.Contains("endCountText: 剩余12日", shown);
        Assert.Contains("hero at (6.00, 6.00)", shown);
        Assert.DoesNotContain("+ <battlePanel>", shown);
    }

    [Fact]
    public void TheExitLoadsTheEndlessTowerWhoseFloorsCountUpRaiseTheLevelAndBringTheBossBack()
    {
        // A battle's start saved the hero at 0, -1; the next floor still starts at its start point.
        Restart(s => { s.mugenBossGekihaBoolInt = 1; s.heroSaveData.heroPosY = -1; });
        // The exit at 0, -9 loads Mugen; the second wait lets the load finish.
        string shown = Play("tap 0 -9", "wait 1", "wait 2");
        Assert.Contains("== Mugen ==", shown);
        Assert.Contains("mapNameText: 无尽之塔", shown);
        Assert.Contains("hero at (0.00, 0.00)", shown);
        Assert.Contains("Text: Lv.10领域", shown);
        // Taking the exit again moves up one floor, clears the boss flag and raises the zone level
        // to 15010, so the boss at 6, 6 comes back.
        shown = Play("tap 0 -9", "wait 3");
        Assert.Equal((1, 0), (Save.nowMugenFloorNumber, Save.mugenBossGekihaBoolInt));
        Assert.Contains("Text: Lv.15010领域", shown);
        Assert.Contains("tekiseiLevelText: 推荐Lv.15010", shown);
        Assert.Equal(2, ChangeLine.s_soubiSyurui);
        // The floor change also sets the ChangeLine statics, with s_soubiNum inside the akuse
        // table's range.
        Assert.InRange(ChangeLine.s_soubiNum, 0, CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count - 1);
        Assert.Contains("强敌出现了！！！", Play("tap 6 6", "wait 3"));
    }

    [Fact]
    public void TheTutorialAndTheCrystalPickupGiveTheirCrystalsOnce()
    {
        Enter();
        string shown = Play("tap 0 2", "wait 1");
        Assert.Contains("<tutorialPanel>", shown);
        Assert.Contains("discText: 点击地面行走。遇敌计数归零时会发生战斗。", shown);
        // The tutorial at 0, 2 gives 10 crystals, and the pickup at -6, 6 adds 3, making 13.
        Assert.Contains("crystalText: 10", shown);
        shown = Play("click TutorialCloseButton", "wait 1", "tap -6 1", "wait 2", "tap -6 6", "wait 2");
        Assert.Contains("- <tutorialPanel>", shown);
        Assert.Contains("crystalText: 13", shown);
        // After a relaunch, neither the tutorial nor the pickup gives anything again, and the
        // crystals stay at 13.
        Launch(1);
        Assert.Contains("crystalText: 13", Enter());
        shown = Play("tap 0 2", "wait 1", "tap -6 1", "wait 2", "tap -6 6", "wait 2");
        Assert.Contains("hero at (-6.00, 6.00)", shown);
        Assert.DoesNotContain("<tutorialPanel>", shown);
        Assert.Equal(13, Save.moneyData.crystal);
    }

    [Fact]
    public void NpcsPageThroughTheirLinesAndGiveTheFloorHeroAndTheLifeDayOnce()
    {
        Enter();
        Assert.Contains("talkText: 欢迎来到这片草原。", Play("tap -3 3", "wait 3"));
        // Each TextBoxButton click shows the next line, and the click after the last line closes
        // the panel.
        Assert.Contains("talkText: 点击地面就可以走过去。", Play("click TextBoxButton"));
        Assert.Contains("- <textPanel>", Play("click TextBoxButton"));
        string shown = Play("tap 0 0", "wait 2", "tap 3 3", "wait 3");
        Assert.Contains("talkText: 请带我一起去冒险！", shown);
        Assert.Contains("newCharacterText: 1/1", shown);
        // The NPC at 3, 3 unlocks hero 1. The second visit gives its parting line and no unlock.
        Assert.Contains("米娅</color>下次开始可以选择！", Play("click TextBoxButton"));
        shown = Play("click TextBoxButton", "tap 1 1", "wait 1", "tap 3 3", "wait 1");
        Assert.Contains("talkText: 我们下次再一起冒险吧！", shown);
        Assert.DoesNotContain("newCharacterText", shown);
        Assert.Equal(1, Save.girlSaveDataList[1].getBoolInt);
        shown = Play("click TextBoxButton", "tap -3 -3", "wait 3");
        Assert.Contains("talkText: 这是寿命之泉。", shown);
        // The fountain at -3, -3 adds a day, so 10 becomes 11, and plusEndCount marks it as used.
        Assert.Contains("endCountText: 剩余11日", shown);
        shown = Play("click TextBoxButton", "click TextBoxButton", "tap -1 -1", "wait 1", "tap -3 -3", "wait 1");
        Assert.Contains("talkText: 泉水已经干涸了。", shown);
        Assert.DoesNotContain("endCountText", shown);
        Assert.Equal(1, Save.plusEndCount);
    }

    [Fact]
    public void TheJapaneseNpcShowsOnlyWhileTheBestLevelIsUnder1000()
    {
        // A best level of 999 shows the NPC at 3, -3. At 1000 the hero walks onto that tile and no
        // panel opens.
        Restart(s => s.playerSaveData.maxLevel = 999);
        Assert.Contains("talkText: 你好，我是从远方来的旅人。", Play("tap 3 -3", "wait 3"));
        Restart(s => s.playerSaveData.maxLevel = 1000);
        string shown = Play("tap 3 -3", "wait 3");
        Assert.Contains("hero at (3.00, -3.00)", shown);
        Assert.DoesNotContain("<textPanel>", shown);
    }

    [Fact]
    public void TheLevelNeeds17ExpThenStepsGrowByOneEvery7Point7LevelsAndEachLevelGives5Points()
    {
        // Pairs just below and at each threshold: 17 for level 2, 137 for level 9 and 576 for
        // level 32.
        foreach (var (exp, level) in new[] { (16L, 1), (17L, 2), (136L, 8), (137L, 9), (575L, 31), (576L, 32) })
        {
            Restart(s => s.heroSaveData.totalExp = exp);
            Assert.Contains("levelText: Lv." + level, screen);
        }
        // Level 32 gives (32 − 1) × 5 = 155 points. Spending 1 + 2 + 3 + 4 = 10 leaves 145.
        Assert.Equal(155, Save.heroSaveData.furiwakePoint);
        Restart(s => s.heroSaveData.pointList = new[] { 1, 2, 3, 4, 0 });
        Assert.Equal(145, Save.heroSaveData.furiwakePoint);
    }

    [Fact]
    public void DefenceLeavesAFifthOfTheAttackAndCriticalsMultiplyByHalfTheLogOfLuck()
    {
        // Attack 8 against the bat's defence 114: 8 - (int)6.4 = 2. Luck 9999: 17% criticals of 2 x log 4 / 2 = 4.
        Restart(s => { s.heroSaveData.heroPosX = 12; s.heroSaveData.pointList = new[] { 1000, 0, 1000, 0, 9998 }; });
        Assert.Contains("hpText: HP 390/390", WalkToBattle(12));
        var hits = new List<long>();
        Play("click battleStartButton");
        for (int i = 0; i < 200; i++)
            foreach (var line in Play("wait 0.1").Split('\n'))
                if (line.StartsWith("+ text: ") && long.TryParse(line.Substring(8), out long n)) hits.Add(n);
        // The sizes separate the two sides. Hits under 20 are the hero's (2, or 4 as a critical),
        // and the rest are the bat's.
        var heroHits = hits.Where(n => n < 20).ToList();
        Assert.Equal(new long[] { 2, 4 }, heroHits.Distinct().OrderBy(n => n));
        // At least one critical must occur, and no more than a third of the hits, against the
        // expected 17%.
        Assert.InRange(heroHits.Count(n => n == 4), 1, heroHits.Count / 3);
        // The bat's attack 132 against defence 2002: 27 to 32, criticals x1.3 up to 41.
        Assert.All(hits.Where(n => n >= 20), n => Assert.InRange(n, 27, 41));
    }

    [Fact]
    public void FleeingCostsATenthOfTheGoldLosingTwoDaysAndRevivingACrystalGivesThemBack()
    {
        // 1005 gold makes a flee cost of 100 after truncation, and the 3 crystals pay for a
        // revive.
        Restart(s => { s.heroSaveData.heroPosX = 12; s.moneyData.gold = 1005; s.moneyData.crystal = 3; });
        Assert.Contains("nigeruCostText: x 100", WalkToBattle(12));
        string shown = Play("click battleStartButton", "click nigeruButton", "wait 2.1");
        Assert.Contains("100G的金钱换来了敌人的原谅。", shown);
        // 1005 − 100 = 905, so the next flee costs 90.
        Assert.Contains("goldText: 905G", shown);
        Assert.Contains("- <battlePanel>", shown);
        Assert.Contains("nigeruCostText: x 90", WalkToBattle(12));
        // 10 days, two battles, two for the defeat.
        Assert.Contains("战斗失败。 / 剩余寿命<color=red>6</color>日。", Fight());
        // The revive spends one crystal, 3 to 2, and refills HP.
        shown = Play("click HukkatuButton");
        Assert.Contains("crystalText: 2", shown);
        Assert.Contains("hpText: HP 25/25", shown);
        // The two days lost to the defeat come back in the save: 6 + 2 = 8.
        Assert.Equal(8, Save.heroSaveData.endCount);
        Assert.Contains("[LoseCloseButton]", Play("wait 3"));
        Assert.Contains("endCountText: 剩余6日", Play("click LoseCloseButton"));
        Assert.Equal(2, Save.heroSaveData.loseCount);
    }

    [Fact]
    public void AWinShowsTheZonesDropWhenItFallsANewOneIsUnlockedAndARepeatRaisesItsPlus()
    {
        Enter();
        var expected = new[] { (1, 0), (1, 0), (1, 1) };
        for (int i = 0; i < 3; i++)
        {
            // Runs 0 and 2 always drop and run 1 never does. The first drop unlocks the sword, and
            // the repeat raises its plus to 1.
            ChangeLine.s_dropRate = i == 1 ? 0 : 100;
            WalkToBattle();
            Assert.Equal(i != 1, Fight().Contains("getName: 铁剑"));
            Assert.Equal(expected[i], (Save.bukiSaveDataList[1].getBoolInt, Save.bukiSaveDataList[1].plusAmount));
            Play("click WinCloseButton", "wait 1");
        }
        // The drops give no crystals.
        Assert.Equal(0, Save.moneyData.crystal);
    }

    [Fact]
    public void ABattleOnTheLastDayOpensTheGameEndPanelWhenClosedWonOrLost()
    {
        // With one day left, a won battle ends the run once WinCloseButton is clicked.
        Restart(s => s.heroSaveData.endCount = 1);
        WalkToBattle();
        Assert.Contains("剩余寿命<color=red>0</color>日", Fight());
        Assert.Contains("<gameEndPanel>", Play("click WinCloseButton"));
        // At x 12 the enemy beats the default hero: 3 days, minus one for the battle and two for
        // the defeat, leave 0.
        Restart(s => { s.heroSaveData.endCount = 3; s.heroSaveData.heroPosX = 12; });
        WalkToBattle(12);
        Assert.Contains("战斗失败。 / 剩余寿命<color=red>0</color>日。", Fight());
        // The stage is already set to Tengoku before the lose panel is closed.
        Assert.Equal("Tengoku", Save.heroSaveData.nowStageName);
        string shown = Play("click LoseCloseButton");
        Assert.Contains("<gameEndPanel>", shown);
        Assert.Contains("resultText: 寿命已尽，冒险结束了。", shown);
    }
}
