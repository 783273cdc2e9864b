/*
 * Drives the menu screens through scripted clicks, waits and toggles, then checks both the
 * returned screen text and the save data. It covers status points, buying and equipping gear,
 * accessories and pets, the computed hero totals, gacha draws, the paid shop and the options
 * panel. Each test starts from Enter or from a Restart that edits the save first, and then sends
 * commands through Play. Items, Owned and DrawnStars read the three item save lists beside their
 * master tables to count what a draw added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Pairs each item save list with its master table, in buki, bougu, akuse order. The akuse
    /// masters are cast to SoubiMaster so that all three share one tuple type. DrawnStars relies on
    /// a save list and its master list sharing indices.
    /// </summary>
    static (ItemSaveData[] save, List<SoubiMaster> master)[] Items()
    {
        var c = CommonCanvas.s_CommonCanvas;
        return new[] { (Save.bukiSaveDataList, c.bukiMasterTable.All), (Save.bouguSaveDataList, c.bouguMasterTable.All),
            (Save.akuseSaveDataList, c.akuseMasterTable.All.Cast<SoubiMaster>().ToList()) };
    }

    /// <summary>
    /// Sums a per-item count over all three save lists. For example, d =&gt; d.getBoolInt gives the
    /// number of unlocked items.
    /// </summary>
    static int Owned(Func<ItemSaveData, int> f) { return Items().Sum(t => t.save.Sum(f)); }

    /// <summary>Plays a draw and gives the star rate of each card, read from the save: a card unlocks its item or raises its plus.</summary>
    List<int> DrawnStars(params string[] lines)
    {
        // Takes a snapshot of getBoolInt + plusAmount per item before playing, so that each unit
        // gained afterwards counts as one card. An item going from 0+0 to 1+1 adds its StarRate
        // twice.
        var before = Items().Select(t => t.save.Select(d => d.getBoolInt + d.plusAmount).ToArray()).ToArray();
        Play(lines);
        var items = Items();
        var stars = new List<int>();
        // Counts from the old value up to the new one and adds the item's StarRate once per unit
        // gained. An item whose count did not rise adds nothing, because the inner loop does not
        // run.
        for (int t = 0; t < items.Length; t++)
            for (int i = 0; i < items[t].master.Count; i++)
                for (int n = before[t][i]; n < items[t].save[i].getBoolInt + items[t].save[i].plusAmount; n++) stars.Add(items[t].master[i].StarRate);
        return stars;
    }

    [Fact]
    public void StatusPointsPlacedWithPlusHalfAllAndMinusGrowTheStatsWhenDecided()
    {
        Restart(s => s.heroSaveData.totalExp = 40);
        Assert.Contains("furiwakeText: 剩余点数: 10", Play("click MenuButton", "click StatusButton"));
        // A plus click places one point on stat 0, so 10 points drop to 9.
        Assert.Contains("furiwakeText: 剩余点数: 9", Play("click plusButton 0"));
        // Half of the 9 left, rounded down to 4, goes to stat 1 and leaves 5.
        Assert.Contains("furiwakeText: 剩余点数: 5", Play("click halfButton 1"));
        // All puts the remaining 5 on stat 2, and the minus click then takes one of them back.
        Assert.Contains("furiwakeText: 剩余点数: 0", Play("click allButton 2"));
        Assert.Contains("furiwakeText: 剩余点数: 1", Play("click mainasuButton 2"));
        // Placed points stay pending until decideButton is clicked, so the saved list is still all
        // zeros.
        Assert.Equal(new int[5], Save.heroSaveData.pointList);

        string shown = Play("click decideButton");
        // The decided points match the trace: 1 from plus, 4 from half, and 5 - 1 = 4 on stat 2.
        // The leftover point is kept in furiwakePoint.
        Assert.Equal(new[] { 1, 4, 4, 0, 0 }, Save.heroSaveData.pointList);
        Assert.Equal(1, Save.heroSaveData.furiwakePoint);
        Assert.Contains("totalText: 30", shown);
        Assert.Contains("totalText: 20", shown);
        Assert.Contains("totalText: 13", shown);
        Assert.Contains("[decideButton] (disabled)", shown);
    }

    [Fact]
    public void EquipmentIsBoughtWithGoldChosenFromItsListsAndAddsToTheTotals()
    {
        // 400 gold covers the 300 G sword and leaves 100; the accessory bought later takes another
        // 50.
        Restart(s => s.moneyData.gold = 400);
        string shown = Play("click MenuButton", "click SoubiButton");
        Assert.Contains("soubiNameText: 木剑", shown);
        Assert.Contains("girlNameText: 艾莉丝", shown);
        Assert.Contains("petNameText: 未选择", shown);
        Assert.Contains("TotalStatus1: 8", shown);

        Play("click bukiButton");
        // Clicking an entry that is not owned opens its purchase details. The second click on the
        // same entry, once it is owned, sets buki_number.
        shown = Play("click SoubiContent 1");
        Assert.Contains("nameText: 铁剑", shown);
        Assert.Contains("valueText: 价格: 300 G", shown);
        Assert.Contains("goldText: GOLD: 100 G", Play("click buyButton"));
        Assert.Equal(1, Save.bukiSaveDataList[1].getBoolInt);
        Play("click SoubiContent 1");
        Assert.Equal(1, Save.heroSaveData.buki_number);
        shown = Play("click BukiCloseButton");
        Assert.Contains("statusText1: ATK + 20", shown);
        Assert.Contains("TotalStatus1: 24", shown);

        // Opens akuse slot 2, buys entry 0 and clicks it again to set it into that slot. The other
        // four slots stay at -1.
        Play("click AkuseSlot2", "click AkuseContent 0", "click buyButton", "click AkuseContent 0");
        shown = Play("click AkuseCloseButton");
        Assert.Equal(new[] { -1, -1, 0, -1, -1 }, Save.heroSaveData.setAkuseNumberList);
        Assert.Equal(50, Save.moneyData.gold);
        Assert.Contains("akuseNameText: 力量戒指", shown);
        Assert.Contains("statusText: ATK+11", shown);
        Assert.Contains("TotalStatus1: 35", shown);
    }

    [Fact]
    public void HeroStatsAddGearWithItsPlusThenAccessoriesThenTheHerosBonus()
    {
        // Sets the hero up with exp, 2 points in stat 1, and buki 3 owned at +5. Akuse 0, 1, 2 and
        // 5 are owned, with 0 at +4, and are set into slots; girl 1 is chosen.
        Restart(s =>
        {
            s.heroSaveData.totalExp = 40;
            s.heroSaveData.pointList[1] = 2;
            s.heroSaveData.buki_number = 3;
            s.bukiSaveDataList[3] = new ItemSaveData { getBoolInt = 1, plusAmount = 5 };
            foreach (int n in new[] { 0, 1, 2, 5 }) s.akuseSaveDataList[n].getBoolInt = 1;
            s.akuseSaveDataList[0].plusAmount = 4;
            s.heroSaveData.setAkuseNumberList = new[] { 0, 2, -1, 1, 5 };
            s.heroSaveData.girlNumber = 1;
        });
        // Life days of the accessory: 1 + 1*1/10.
        Assert.Contains("endCountText: 剩余11日", screen);
        string shown = Play("click MenuButton", "click SoubiButton");
        // Akuse 0 at +4 shows ATK+15, which is the 15 the ATK total below adds.
        Assert.Contains("statusText: ATK+15", shown);
        Assert.Contains("statusText: DEF+11%UP", shown);
        Assert.Contains("girlDiscText: ATK+10%UP", shown);
        // HP 1*5 + 5 (all); ATK ((2+1)*3 + 80+40) * 130/100 = 167, + 15 + 5, then +10% = 205;
        // DEF (2+3) + 5, then +11% = 11; SPD and LUCK 1 + 5.
        Assert.Contains("TotalStatus0: 10", shown);
        Assert.Contains("TotalStatus1: 205", shown);
        Assert.Contains("TotalStatus2: 11", shown);
        Assert.Contains("TotalStatus3: 6", shown);
        Assert.Contains("TotalStatus4: 6", shown);
    }

    [Fact]
    public void APetUnlockedByMaxLevelIsBoughtWithGoldAndAttacksInBattle()
    {
        // 600 gold buys the 500G pet and leaves 100.
        Restart(s => s.moneyData.gold = 600);
        string shown = Play("click MenuButton", "click SoubiButton", "click petButton");
        Assert.Contains("petNameText: 小狼", shown);
        Assert.Contains("valueText: 500G", shown);
        // Exactly two PetContent lines are listed as disabled on this save.
        Assert.Equal(2, shown.Split('\n').Count(l => l == "+ [PetContent] (disabled)"));

        Assert.Contains("kakuninNameText: 小狼", Play("click PetContent 0"));
        shown = Play("click buyButton");
        Assert.Equal(0, Save.heroSaveData.petNumber);
        Assert.Equal(100, Save.moneyData.gold);
        Assert.Contains("petDiscText: ATK: 20%  SPD: 1.5s", shown);
        Assert.Contains("[petButton] (disabled)", shown);

        Play("click SoubiStatusCloseButton", "click MenuCloseButton");
        // Both menus are closed before walking, so that the battle starts from the field.
        WalkToBattle();
        Play("click battleStartButton", "wait 1.2");
        // Between 1.2 s and 1.6 s only the pet (every 1.5 s) strikes: the hero and the enemy strike at 1.14 s and 2.28 s.
        var enemy = CommonCanvas.s_CommonCanvas.battlePanel.bEnemy;
        // HP is read after 1.2 s, so any change in the next 0.4 s can only come from the pet.
        string before = enemy.hpText.text;
        shown = Play("wait 0.4");
        Assert.NotEqual(before, enemy.hpText.text);
        Assert.Contains("+ hpText: " + enemy.hpText.text, shown);

        // The phoenix (80%, every 1.0 s) strikes before the hero with a +50000 holy sword, whose attack tops the int range.
        Restart(s => { s.heroSaveData.petNumber = 2; s.heroSaveData.buki_number = 5; s.bukiSaveDataList[5].plusAmount = 50000; });
        WalkToBattle();
        shown = Play("click battleStartButton", "wait 1.05");
        long petAtk = CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.petAtk;
        Assert.True(petAtk > int.MaxValue);
        // petAtk is a long, and the damage text parsed from the screen is read as a long too, so
        // neither value wraps.
        Assert.True(long.Parse(System.Text.RegularExpressions.Regex.Match(shown, @"\+ text: (\d+)").Groups[1].Value) >= petAtk);
    }

    [Fact]
    public void AGachaDrawUnlocksNewItemsAndRaisesThePlusOfRepeats()
    {
        Enter();
        // Counts the unlocked items and the total plus before the draw.
        int got = Owned(d => d.getBoolInt), plus = Owned(d => d.plusAmount);
        string shown = Play("click MenuButton", "click GatyaButton", "wait 4");
        for (int i = 0; i < 10; i++) Assert.Contains("[Card" + i + "]", shown);
        Assert.True(Owned(d => d.getBoolInt) > got);
        Assert.True(Owned(d => d.plusAmount) > plus);
        // Each card adds exactly one unit, either unlocking an item or adding +1 to one already
        // owned, so ten cards raise the sum by 10.
        Assert.Equal(got + plus + 10, Owned(d => d.getBoolInt + d.plusAmount));
        Assert.Matches(@"resultText: No\.\d+ \S+「.+」 / .* / 強化度数 : \+\d+ / 价格 : ", Play("click Card0"));
    }

    [Fact]
    public void NormalDrawsGiveOneToThreeStarsAndRareDrawsThreeToFive()
    {
        Enter();
        // The normal draw's panel is closed before the rare draw, which is given 5 s instead of 4.
        var normal = DrawnStars("click MenuButton", "click GatyaButton", "wait 4", "click closeButton");
        var rare = DrawnStars("click RareGatyaButton", "wait 5");
        Assert.Equal(10, normal.Count);
        Assert.All(normal, s => Assert.InRange(s, 1, 3));
        Assert.Equal(10, rare.Count);
        Assert.All(rare, s => Assert.InRange(s, 3, 5));
    }

    [Fact]
    public void TheShopShowsPricesAndAPaidPurchaseGivesCrystalsAndThePresent()
    {
        Enter();
        string shown = Play("click MenuButton", "click shopButton");
        // These are the default prices, shown before any store price callback arrives.
        string[] prices = { "6元", "18元", "68元", "168元", "328元" };
        for (int i = 0; i < 5; i++) Assert.Contains("Price" + i + ": " + prices[i], shown);

        // With the pay bridge answering SUCCESS, purchase 3 credits 333 crystals and unlocks buki
        // 4 as its present.
        Welletec8PayAndroidBridge.Instance.answer = "SUCCESS";
        Assert.Contains("crystalText: 333", Play("click KakinButton3", "wait 0.1"));
        Assert.Equal(1, Save.bukiSaveDataList[4].getBoolInt);

        // A successful video adds one crystal, sets dougaGetBoolInt and stores today's date as a
        // string.
        Welletec8ADS.Instance.answer = Welletec8ADS.SUCCESS;
        Assert.Contains("crystalText: 334", Play("click VideoButton", "wait 0.1"));
        Assert.Equal(1, Save.dougaGetBoolInt);
        Assert.Equal(DateTime.Today.ToString(), Save.dougaGetDate);
    }

    [Fact]
    public void UnpaidAnswersGiveNothingAndARepeatedPresentRaisesItsPlus()
    {
        Enter();
        // Without SUCCESS answers, neither the purchase nor the video grants crystals, the present
        // or the video flag.
        Play("click MenuButton", "click shopButton", "click KakinButton4", "wait 0.1", "click VideoButton", "wait 0.1");
        Assert.Equal(0, Save.moneyData.crystal);
        Assert.Equal(0, Save.akuseSaveDataList[6].getBoolInt);
        Assert.Equal(0, Save.dougaGetBoolInt);

        Welletec8PayAndroidBridge.Instance.answer = "SUCCESS";
        Play("click KakinButton4", "wait 0.1", "click KakinButton4", "wait 0.1");
        // Two paid KakinButton4 purchases give 1554 crystals in total. The first unlocks akuse 6
        // and the second raises its plus to 1 instead of unlocking it again.
        Assert.Equal(1554, Save.moneyData.crystal);
        Assert.Equal(1, Save.akuseSaveDataList[6].getBoolInt);
        Assert.Equal(1, Save.akuseSaveDataList[6].plusAmount);
    }

    [Fact]
    public void StorePricesGoToTheSlotOfTheirKeyInAnyOrder()
    {
        Enter();
        Play("click MenuButton", "click shopButton");
        // Entries are matched to slots by key, not by list order: crystal10, crystal33, crystal120
        // and crystal777 fill slots 0, 1, 2 and 4. No key matches slot 3, so its default stays,
        // and the gem5 entry is dropped.
        var map = new Welletec8MapData();
        foreach (var (key, value) in new[] { ("crystal777", "30"), ("crystal10", "1"), ("gem5", "99"), ("crystal120", "12"), ("crystal33", "3") })
            map.maplist.Add(new Welletec8MapEntry { key = key, value = value });
        // Calls the static callback directly, then waits a moment so the price update reaches the
        // screen.
        ShopPanel.priceCallback(map);
        string shown = Play("wait 0.1");
        Assert.Contains("Price0: 1元", shown);
        Assert.Contains("Price1: 3元", shown);
        Assert.Contains("Price2: 12元", shown);
        Assert.Contains("- Price3: 168元", shown);
        Assert.Contains("Price4: 30元", shown);
        Assert.DoesNotContain("99", shown);
    }

    [Fact]
    public void SoundTogglesAreSavedAppliedAndKeptGiveUpStartsANewRoundAndCreditsShow()
    {
        Enter();
        string shown = Play("click MenuButton", "click OptionButton");
        Assert.Contains("[bgmToggle on]", shown);
        Assert.Contains("[seToggle on]", shown);
        // Turning both toggles off saves 0 into both flags and mutes the SoundManager's
        // AudioSource.
        Play("toggle bgmToggle", "toggle seToggle");
        Assert.Equal(0, Save.bgmBoolInt);
        Assert.Equal(0, Save.seBoolInt);
        Assert.True(SoundManager.Instance.GetComponent<UnityEngine.AudioSource>().mute);
        Assert.Contains("creditText: 制作人员名单", Play("click CreditButton"));
        Play("click CreditCloseButton");

        // After Restart, the mute and the off toggles are still in effect.
        Restart(s => s.moneyData.gold = 70);
        Assert.True(SoundManager.Instance.GetComponent<UnityEngine.AudioSource>().mute);
        shown = Play("click MenuButton", "click OptionButton");
        Assert.Contains("[bgmToggle off]", shown);
        Assert.Contains("[seToggle off]", shown);

        // Giving up counts one round and sets gold from 70 to 0.
        shown = Play("click AkirameruButton", "click GiveUpButton", "wait 0.5");
        Assert.Equal(1, Save.playerSaveData.roundGameCount);
        Assert.Equal(0, Save.moneyData.gold);
        Assert.Contains("- <menuPanel>", shown);
        Assert.Contains("goldText: 0G", shown);
    }
}
