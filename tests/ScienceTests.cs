/*
 * Checks the science panel opened by Architecture, first in its building tab and then in its
 * Resident item tab. Buildings and Items are path prefixes that take a list index, and State reads
 * a book's state from the slot.
 */
using System.Linq;
using Xunit;

public class ScienceTests
{
    const string Buildings = "BuildShow/Viewport/Content/ScienceBuildItem(Clone)#";
    const string Items = "PropShow/Viewport/Content/SciencePropItem(Clone)#";

    static int State(int book)
    {
        // First throws when no book has that Id, so an unknown book fails the test at this call.
        return UiManager._Instance.playerdata.AcctonBook.First(b => b.Id == book).state;
    }

    [Fact]
    public void TheBuildingTabListsTheBooksAndAClickShowsTheNeedsOrLearnsAnOpenBook()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "Architecture");
        string shown = game.Do("show");
        Assert.Contains("SciencePanel/Bg/Build/Name: Building: Storage Box", shown);
        Assert.Contains("ShowItem(Clone)/Text: Wood×5", shown);
        // Book 2 shows text 566 and book 3 shows 5 followed by text 559. The AD button is absent
        // until book 3 is picked.
        Assert.Contains(Buildings + "2/Image/Text: " + Tools.StrHin(566), shown);
        Assert.Contains(Buildings + "3/Image/Text: 5" + Tools.StrHin(559), shown);
        Assert.DoesNotContain("Build/AD", shown);
        MainPanelTests.Click(game, Buildings + "3");
        shown = game.Do("show");
        Assert.Contains("SciencePanel/Bg/Build/Name: Building: Stone House", shown);
        Assert.Contains("ShowItem(Clone)/Text: Wood×20", shown);
        // AD sets dreamType 6 and keji 3, and moves book 3 to state 1.
        MainPanelTests.Click(game, "Build/AD");
        Assert.Equal(new[] { 6, 3, 1 }, new[] { UiManager._Instance.dreamType, UiManager._Instance.keji, State(3) });
        // Clicking book 2 learns it: its state and Cn both become 2, and its list text becomes a
        // bare newline.
        MainPanelTests.Click(game, Buildings + "2");
        Assert.Equal(new[] { 2, 2 }, new[] { State(2), MainPanelTests.Arch.Cn });
        shown = game.Do("show");
        Assert.Contains("SciencePanel/Bg/Build/Name: Building: Workshop", shown);
        Assert.Contains(Buildings + "2/Image/Text: \n", shown);
    }

    [Fact]
    public void TheItemTabShowsTheTalentsABookNeedsAndTheRecipeOnceLearned()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "Architecture");
        MainPanelTests.Click(game, "Resident");
        string shown = game.Do("show");
        Assert.Contains(Items + "1/Image/Text: " + Tools.StrHin(566), shown);
        Assert.Contains(Items + "2/Image/Text: " + Tools.StrHin(567), shown);
        // The item tab shows the talent the selected book needs. Clicking item 2 moves book 101 to
        // state 1 and shows the Woodcutting2 need. Clicking item 1 learns book 100 (state 2) and
        // shows its recipe only in Show01.
        Assert.Contains("ShowText(Clone)/Text: " + Tools.StrHin(568) + "Woodcutting1" + Tools.StrHin(33), shown);
        MainPanelTests.Click(game, Items + "2");
        Assert.Equal(1, State(101));
        Assert.Contains("ShowText(Clone)/Text: " + Tools.StrHin(568) + "Woodcutting2" + Tools.StrHin(33), game.Do("show"));
        MainPanelTests.Click(game, Items + "1");
        Assert.Equal(2, State(100));
        shown = game.Do("show");
        Assert.Contains("Show01/Tips2: " + Tools.StrHin(553) + "   Wood Bundle    " + Tools.StrHin(557), shown);
        Assert.Contains("Show01/Time: " + Tools.StrHin(554) + "10", shown);
        Assert.Contains("ShowItem(Clone)/Text: Wood×5", shown);
        Assert.DoesNotContain("Show02", shown);
    }
}
