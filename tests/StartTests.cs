/*
 * Checks that Start enters the first floor with its header texts and the hero at the origin, and
 * that walking until the limit runs out opens a level 1 battle.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTheFirstFloorWithTheHeaderAndTheHeroAtTheStartPoint()
    {
        Assert.Contains("[StartButton]", screen);
        string shown = Enter();
        Assert.Contains("== Game1 ==", shown);
        Assert.Contains("levelText: Lv.1", shown);
        Assert.Contains("endCountText: 剩余10日", shown);
        Assert.Contains("mapNameText: 始之草原", shown);
        Assert.Contains("newCharacterText: 0/1", shown);
        Assert.Contains("hero at (0.00, 0.00)", shown);
    }

    [Fact]
    public void WalkingUntilTheLimitRunsOutStartsABattle()
    {
        Enter();
        string shown = WalkToBattle();
        Assert.Contains("<battlePanel>", shown);
        Assert.Contains("Lv.1的敌人出现了", shown);
        // CalcEndCount is 9 after the first walk to a battle, one below the 10 days shown at the
        // start.
        Assert.Equal(9, CommonCanvas.s_CommonCanvas.CalcEndCount());
    }
}
