/*
 * Tests for the end of a run, the Tengoku stage and its NPCs, the ranking and hero records on the
 * NCMB backend, the start of a new round, and what persists across launches. Most tests set fields
 * on Save, then call Restart with a stage name, which saves and relaunches the program straight
 * into that stage. Restart also saves changes made to Save just before it. Records reads a backend
 * class directly so uploads can be counted. ExpFor turns a level into the total exp that reaches
 * it, so levels can be set exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeavenTests : GameTest
{
    [Fact]
    public void WhenTheDaysRunOutTheHeroIsRegisteredAndHeavenOpensWithTheNewRecordRanked()
    {
        // RunOutOfDays leaves one day, so the battle that uses it up ends the run when the hero
        // flees.
        string shown = RunOutOfDays();
        Assert.Contains("<gameEndPanel>", shown);
        Assert.Contains("resultText: 寿命已尽，冒险结束了。", shown);
        // The wait lets the stage load and the backend uploads finish before the records are read.
        shown = Play("click TengokuButton", "wait 2");
        Assert.Contains("== Tengoku ==", shown);
        Assert.Contains("mapNameText: 天国", shown);
        Assert.Contains("- <gameEndPanel>", shown);
        Assert.Equal("Tengoku", Save.heroSaveData.nowStageName);
        string id = Save.playerSaveData.userId;
        // Single also proves that the hero and the ranking were each registered exactly once.
        Assert.Equal(id, Records("HeroData").Single()["UserId"]);
        Assert.Equal(id, Records("RankingData").Single()["UserId"]);
    }

    [Fact]
    public void TheReviewPromptShowsOnceFromLevel2000()
    {
        // One exp short of level 2000 leaves the hero at 1999. The next line checks that, and the
        // increment after it reaches 2000 exactly.
        Save.heroSaveData.totalExp = ExpFor(2000) - 1;
        Assert.DoesNotContain("<reviewPanel>", Restart("Tengoku"));
        Assert.Contains("levelText: Lv.1999", screen);
        Save.heroSaveData.totalExp++;
        Assert.Contains("<reviewPanel>", Restart("Tengoku"));
        // This flag records that the prompt was shown, so the third launch, still at level 2000,
        // shows nothing.
        Assert.Equal(1, Save.playerSaveData.revireBoolInt);
        Assert.DoesNotContain("<reviewPanel>", Restart("Tengoku"));
    }

    [Fact]
    public void TheRankingIsSentOnlyOnANewRecordAndKeepsOnePlayerRow()
    {
        Enter();
        // Seeds this player's ranking row at level 1 before any run.
        MbaasManager.SendRankingData(new TourokuHeroData { userId = Save.playerSaveData.userId, heroName = "旧", level = 1 });
        // Level 5 against a best of 6 is no new record, so the seeded row keeps level 1. With the
        // best lowered to 5, the same level is sent and updates the one row instead of adding a
        // second.
        Save.heroSaveData.totalExp = ExpFor(5);
        Save.playerSaveData.maxLevel = 6;
        RunOutOfDays();
        Play("click TengokuButton", "wait 2");
        Assert.Equal(1, Convert.ToInt32(Records("RankingData").Single()["Level"]));
        Save.playerSaveData.maxLevel = 5;
        RunOutOfDays();
        Play("click TengokuButton", "wait 2");
        Assert.Equal(5, Convert.ToInt32(Records("RankingData").Single()["Level"]));
    }

    [Fact]
    public void AnUnreachableBackendIsTriedThreeTimesSendsNoRankingAndAResumeFetchesAgain()
    {
        Save.heroSaveData.totalExp = ExpFor(1000);
        Save.playerSaveData.maxLevel = 1000;
        RunOutOfDays();
        NCMBServer.Unreachable = true;
        // 0.04 seconds is two frames of 0.02 each.
        Play("click TengokuButton", "wait 0.04");   // the first try and both retries fail
        NCMBServer.Unreachable = false;
        // Five more seconds on a reachable server still add no row, so the failed tries are not
        // repeated by themselves.
        Play("wait 5");
        Assert.Empty(Records("RankingData"));
        // The match NPC at 3, 3 shows its failure line because its list could not be fetched.
        Assert.Contains("和冥界的信号不太好", Play("tap 3 3", "wait 3"));
        // The resume fetches again. It also uploads the ranking, which Single confirms.
        Play("click TextBoxButton", "pause", "resume", "wait 2");
        Assert.Single(Records("RankingData"));
        // Walking off to 0, 0 and back reopens the NPC, now with the fetched list.
        Assert.Contains("<enemyHeroPanel>", Play("tap 0 0", "wait 3", "tap 3 3", "wait 3"));

        Launch(1);
        NCMBServer.Unreachable = true;
        Play("click StartButton", "wait 0.04");     // two tries fail, the last retry gets the list
        NCMBServer.Unreachable = false;
        Assert.Contains("<enemyHeroPanel>", Play("wait 2", "tap 3 3", "wait 3"));
    }

    [Fact]
    public void TheRankingNpcShowsTheTopPlayersWithTheOwnRowTinted()
    {
        Enter();
        MbaasManager.SendRankingData(new TourokuHeroData { userId = "rival", heroName = "劲敌", level = 500 });
        MbaasManager.SendRankingData(new TourokuHeroData { userId = Save.playerSaveData.userId, heroName = "自己", level = 100 });
        // Relaunching makes the ranking NPC read the two rows sent just above.
        Restart("Tengoku");
        string shown = Play("tap -3 3", "wait 3");
        Assert.Contains("<rankingPanel>", shown);
        Assert.True(shown.IndexOf("nameText: 劲敌") < shown.IndexOf("nameText: 自己"));
        Assert.Contains("noText: 2名", shown);
        // Maps each shown row's name to its background color. activeInHierarchy keeps out rows
        // that are not shown.
        var rows = Engine.Objects.Where(o => o.name == "RankingContent" && o.activeInHierarchy)
            .ToDictionary(o => o.transform.Find("nameText").GetComponent<Text>().text, o => o.GetComponent<Image>().color);
        // The own row is tinted red and the rival's row stays white.
        Assert.Equal((Color)new Color32(255, 60, 60, 255), rows["自己"]);
        Assert.Equal(Color.white, rows["劲敌"]);
    }

    [Fact]
    public void TheMatchNpcListsHeroesNearTheLevelAndAllowsOneMatchARound()
    {
        Enter();
        MbaasManager.SendHeroData(new TourokuHeroData { userId = "near", heroName = "近敌", serihu = "来吧", level = 1050, gold = 100 });
        // With the hero at level 1000, the hero at 1050 is listed and the one at 1200 is not.
        MbaasManager.SendHeroData(new TourokuHeroData { userId = "far", heroName = "远敌", serihu = "", level = 1200 });
        Save.heroSaveData.totalExp = ExpFor(1000);
        // The raised points make the match end in a win within the ten seconds waited.
        Save.heroSaveData.pointList = new[] { 50, 50, 50, 50, 0 };
        Save.playerSaveData.maxLevel = 1000;
        Restart("Tengoku");
        string shown = Play("tap 3 3", "wait 3");
        Assert.Contains("heroNameText: 近敌", shown);
        Assert.DoesNotContain("远敌", shown);
        Assert.Contains("「 近敌 」对战开始", Play("click EnemyHeroContent", "wait 1"));
        Assert.Contains("获胜", Play("click battleStartButton", "wait 10"));
        // This flag marks the round's match as used, so the next visit gets the refusal line.
        Assert.Equal(1, Save.taisenBoolInt);
        shown = Play("click WinCloseButton", "tap 0 0", "wait 3", "tap 3 3", "wait 3");
        Assert.Contains("今天已经对战过了。", shown);
    }

    [Fact]
    public void TheMatchNpcRefusesABestLevelUnder1000()
    {
        Save.heroSaveData.totalExp = ExpFor(1000);
        // The current level is 1000, but the best level of 999 is what the NPC refuses.
        Save.playerSaveData.maxLevel = 999;
        Restart("Tengoku");
        Assert.Contains("需要<color=orange>等级1000</color>以上", Play("tap 3 3", "wait 3"));
    }

    [Fact]
    public void TheVideoNpcGivesTheRewardOnceWhenTheAdSucceeds()
    {
        Restart("Tengoku");
        Assert.Contains("<dougaPanel>", Play("tap 0 4", "wait 3"));
        // The stub's answer is still CANCEL. The wait lets its Update deliver that answer on a
        // later frame, so no crystal is given.
        Play("click DougaWatchButton", "wait 0.1");
        Assert.Equal(0, Save.moneyData.crystal);
        Welletec8ADS.Instance.answer = Welletec8ADS.SUCCESS;
        Assert.Contains("crystalText: 1", Play("click DougaWatchButton", "wait 0.1"));
        string shown = Play("click DougaCloseButton", "tap 0 0", "wait 3", "tap 0 4", "wait 3");
        Assert.Contains("今天的视频已经看过了", shown);
        // On the second visit the NPC only talks, and the video panel is not opened again.
        Assert.DoesNotContain("+ <dougaPanel>", shown);
    }

    [Fact]
    public void TheRestartPointStartsANewRoundWithTheChosenHeroKeepingBestLevelItemsAndHeroes()
    {
        // Level 50 is above the best of 20, and hero 2 and weapon 3 are unlocked. The new round
        // must keep all three.
        Save.heroSaveData.totalExp = ExpFor(50);
        Save.playerSaveData.maxLevel = 20;
        Save.girlSaveDataList[2].getBoolInt = 1;
        Save.bukiSaveDataList[3].getBoolInt = 1;
        Restart("Tengoku");
        // The restart point at 0, -4 offers the GameEndButton.
        Assert.Contains("[GameEndButton]", Play("tap 0 -4", "wait 3"));
        string shown = Play("click GameEndButton");
        Assert.Contains("<girlPanel>", shown);
        Assert.Contains("nameText: 莉莉", shown);
        Assert.DoesNotContain("米娅", shown);
        // The second listed row holds hero 2, as girlNumber shows, because the locked hero 1 is
        // not listed.
        shown = Play("click GirlContent 1", "wait 1");
        Assert.Contains("== Game1 ==", shown);
        Assert.Contains("levelText: Lv.1", shown);
        Assert.Contains("endCountText: 剩余10日", shown);
        Assert.Equal(2, Save.heroSaveData.girlNumber);
        Assert.Equal(50, Save.playerSaveData.maxLevel);
        Assert.Equal(1, Save.playerSaveData.roundGameCount);
        Assert.Equal(1, Save.bukiSaveDataList[3].getBoolInt);
        Assert.Equal(1, Save.girlSaveDataList[2].getBoolInt);
    }

    [Fact]
    public void ANewRoundClearsTheRoundButKeepsAHigherBestLevelAndTheCrystals()
    {
        Save.moneyData.gold = 500;
        Save.moneyData.crystal = 7;
        // These are all round values that a new round must clear. The crystals and the higher best
        // level of 300 must stay.
        Save.heroSaveData.petNumber = 2;
        Save.heroSaveData.pointList = new[] { 5, 0, 0, 0, 0 };
        Save.heroSaveData.heroPosX = 4;
        Save.bossGekihaList[0] = 1;
        Save.taisenBoolInt = Save.tourokuBoolInt = Save.dougaGetBoolInt = 1;
        Save.nowMugenFloorNumber = 3;
        Save.playerSaveData.maxLevel = 300;
        Restart("Tengoku");
        string shown = Play("tap 0 -4", "wait 3", "click GameEndButton", "click GirlContent", "wait 1");
        Assert.Contains("goldText: 0G", shown);
        Assert.Contains("hero at (0.00, 0.00)", shown);
        Assert.Equal(300, Save.playerSaveData.maxLevel);
        Assert.Equal(7, Save.moneyData.crystal);
        Assert.Equal(-1, Save.heroSaveData.petNumber);
        Assert.Equal(new int[5], Save.heroSaveData.pointList);
        Assert.Equal(0, Save.bossGekihaList[0] + Save.taisenBoolInt + Save.tourokuBoolInt + Save.dougaGetBoolInt + Save.nowMugenFloorNumber);
    }

    [Fact]
    public void ProgressIsThereAtTheNextStartUntilTheHeroResetsIt()
    {
        // The points make the first battle a win that gives gold.
        Save.heroSaveData.pointList = new[] { 50, 50, 50, 50, 0 };
        Save.Save();
        Launch(1);
        Enter();
        WalkToBattle();
        Play("click battleStartButton", "wait 5");
        long gold = Save.moneyData.gold;
        Assert.True(gold > 0);
        Launch(1);
        string shown = Enter();
        Assert.Contains("goldText: " + gold + "G", shown);
        Assert.Contains("endCountText: 剩余9日", shown);
        // Reset wipes the kept progress, so the next launch starts with no gold and 10 days.
        Hero.s_hero.Reset();
        Launch(1);
        shown = Enter();
        Assert.Contains("goldText: 0G", shown);
        Assert.Contains("endCountText: 剩余10日", shown);
    }

    [Fact]
    public void EveryKindOfSavedValueIsThereAfterARestart()
    {
        // Five billion is beyond int range, so it checks that gold keeps a long value. The floats,
        // the date string and a list entry are checked as well.
        Save.moneyData.gold = 5000000000L;
        Save.heroSaveData.heroPosX = 1.5f;
        Save.heroSaveData.heroPosY = -2.25f;
        Save.dougaGetDate = DateTime.Today.ToString();
        Save.akuseSaveDataList[7].plusAmount = 3;
        Save.Save();
        Launch(1);
        string shown = Enter();
        Assert.Contains("goldText: 5000000000G", shown);
        Assert.Contains("hero at (1.50, -2.25)", shown);
        Assert.Equal(DateTime.Today.ToString(), Save.dougaGetDate);
        Assert.Equal(3, Save.akuseSaveDataList[7].plusAmount);
    }

    [Fact]
    public void TheLibraryCallsGiveAKeptUserIdOneSoundManagerAndTheChineseTexts()
    {
        string id = Save.playerSaveData.userId;
        Assert.Matches("^[0-9a-z]{20}$", id);
        Assert.Contains("mapNameText: 始之草原", Enter());
        var sound = SoundManager.Instance;
        // The exit at 0, -9 loads another scene, so this checks that the SoundManager survives a
        // load as the one same object.
        Assert.Contains("mapNameText: 无尽之塔", Play("tap 0 -9", "wait 8"));
        Assert.Same(sound, SoundManager.Instance);
        Assert.Single(Engine.Objects, o => o.name == "[Singleton] SoundManager");
        Launch(1);
        Enter();
        Assert.Equal(id, Save.playerSaveData.userId);
        // After a Reset, the next launch makes a new user id.
        Hero.s_hero.Reset();
        Launch(1);
        Assert.NotEqual(id, Save.playerSaveData.userId);
    }

    /// <summary>Enters the first floor with one day left, flees the battle that uses it up, and returns the screen.</summary>
    string RunOutOfDays()
    {
        // With one day left, the battle reached below uses it up.
        Save.heroSaveData.endCount = 1;
        Restart("Game1");
        WalkToBattle();
        // The short wait lets the battle start before fleeing. The longer wait lets the game end
        // panel open.
        return Play("click battleStartButton", "wait 0.1", "click nigeruButton", "wait 3");
    }

    string Restart(string stage)
    {
        return Restart(s => s.heroSaveData.nowStageName = stage);
    }

    static List<NCMBObject> Records(string className)
    {
        List<NCMBObject> found = null;
        // This relies on the callback running before FindAsync returns. Otherwise Records returns
        // null.
        new NCMBQuery<NCMBObject>(className).FindAsync((list, e) => found = list);
        return found;
    }

    /// <summary>The total exp at which the hero reaches the level.</summary>
    static long ExpFor(int level)
    {
        // Level 2 needs 17 exp, and each step from level l to l+1 adds (int)(l / 7.7 + 17). For
        // example, ExpFor(9) is 17 + 6 × 17 for l = 2 to 7, plus 18 for l = 8, which is 137.
        long total = 17;
        for (int l = 2; l < level; l++) total += (int)(l / 7.7f + 17);
        return total;
    }
}
