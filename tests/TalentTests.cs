/*
 * Opens the talent panel and checks three things: one item per talent column, the detail shown on
 * a click, and that reopening does not duplicate items. Column is the column path without its last
 * digit.
 */
using Xunit;

public class TalentTests
{
    const string Column = "Bg/Scroll View/Viewport/Content/Talent0";

    [Fact]
    public void ATalentItemPerTalentAndAClickShowsItsLevelAndTeacher()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "Talent");
        string shown = game.Do("show");
        Assert.Contains(Column + "1/Viewport/Content/TalentItem(Clone) [button]", shown);
        Assert.Contains(Column + "1/Viewport/Content/TalentItem(Clone)/Text: Woodcutting1 Lv", shown);
        Assert.Contains(Column + "2/Viewport/Content/TalentItem(Clone)/Text: Carpentry1 Lv", shown);
        Assert.Contains("Explain/Exp: EXP: 0 / 100", shown);
        Assert.Contains("Explain/Tips: Learn more from Villager", shown);
        MainPanelTests.Click(game, "Talent02/Viewport/Content/TalentItem(Clone)");
        shown = game.Do("show");
        // Clicking the item in Talent02 sets NowType to 2 and shows Carpentry. Text 561 appears in
        // place of the exp numbers, and an Image is added under the selected item.
        Assert.Equal(2, UiManager._Instance.TalentPanelManager.TalentPanelctrl.NowType);
        Assert.Contains("Explain/Name: Carpentry", shown);
        Assert.Contains("Explain/Exp: " + Tools.StrHin(561), shown);
        Assert.Contains(Column + "2/Viewport/Content/TalentItem(Clone)/Image", shown);
    }

    [Fact]
    public void ReopeningTheTalentsListsEachTalentOnce()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "Talent");
        MainPanelTests.Click(game, "TalentPanel/Bg/BackBtn");
        MainPanelTests.Click(game, "Talent");
        // A duplicate item would appear as TalentItem(Clone)#2, so its absence shows the list was
        // emptied before being refilled.
        Assert.DoesNotContain("TalentItem(Clone)#2", game.Do("show"));
    }
}
