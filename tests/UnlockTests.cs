/*
 * Buys bag cells and the shortcut B slot with crystals through JiePanel. The panel is opened from
 * a Lock cell in the pack or from ProB.
 */
using Xunit;

public class UnlockTests
{
    [Fact]
    public void ALockedCellSellsTheNextGridForCrystals()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "Pack");
        game.Do("wait 0.1");
        MainPanelTests.Click(game, "Lock#1");
        string shown = game.Do("show");
        Assert.Contains("JiePanel/Bg/ShowTips: " + Tools.StrHin(544), shown);
        // The next cell costs 20. Crystals drop to 80 and GridNumber goes from 15 to 16. Cell 15
        // appears as Grid15, Lock#5 is gone, and the panel closes.
        Assert.Contains("JiePanel/Bg/NumTips: 20", shown);
        MainPanelTests.Click(game, "OBtn");
        game.Do("wait 0.2");
        Assert.Equal(new[] { 80, 16 }, new[] { MainPanelTests.Arch.Crystal, MainPanelTests.Arch.GridNumber });
        shown = game.Do("show");
        Assert.Contains("Content/Grid15\n", shown);
        Assert.DoesNotContain("Content/Lock#5", shown);
        Assert.DoesNotContain("JiePanel", shown);
    }

    [Fact]
    public void TooFewCrystalsRefuseWith696AndTheLockedShortcutBOpensFor200()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Arch.Crystal = 10;
        MainPanelTests.Click(game, "Pack");
        game.Do("wait 0.1");
        MainPanelTests.Click(game, "Lock#1");
        MainPanelTests.Click(game, "OBtn");
        // With 10 crystals the purchase is refused with 696, and GridNumber stays 15.
        Assert.Contains(Tools.StrHin(696), game.Do("show"));
        Assert.Equal(15, MainPanelTests.Arch.GridNumber);
        MainPanelTests.Click(game, "JiePanel/Bg/BackBtn");
        MainPanelTests.Click(game, "ProB");
        // ProB costs 200. From 250 crystals, 50 remain, ShortcutB becomes 0, and ProB disappears
        // from the screen.
        Assert.Contains("JiePanel/Bg/NumTips: 200", game.Do("show"));
        MainPanelTests.Arch.Crystal = 250;
        MainPanelTests.Click(game, "OBtn");
        game.Do("wait 0.2");
        Assert.Equal(new[] { 50, 0 }, new[] { MainPanelTests.Arch.Crystal, MainPanelTests.Arch.ShortcutB });
        Assert.DoesNotContain("ProB", game.Do("show"));
    }
}
