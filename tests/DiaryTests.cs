/*
 * Checks the journal and the main panel's guide tracker against the archive's guide step and the
 * quests in PlayrTask, entering the world and clicking through MainPanelTests.
 */
using System.Linq;
using Xunit;

public class DiaryTests
{
    [Fact]
    public void TheJournalListsTheGuideStepsAndTheTakenQuests()
    {
        GamePlayer game = MainPanelTests.InWorld();
        // Only quests added to PlayrTask appear; quest 1 shows its TipsTX text.
        UiManager._Instance.playerdata.PlayrTask.Add(new PlayrTask { Id = 1, State = 1 });
        MainPanelTests.Click(game, "Diary");
        string shown = game.Do("show");
        Assert.Contains("Diray1/Text: Collect 2 pieces of wood.", shown);
        Assert.Contains("Diray1/End: " + Tools.StrHin(505), shown);
        Assert.DoesNotContain("Diray2", shown);
        Assert.Contains("Task1/Text: " + Tools.StrHin(DataManager._Instance.task.First(t => t.Id == 1).TipsTX), shown);
    }

    [Fact]
    public void TheTrackerCountsTheGoalAndMovesToTheNextStepWhenItIsMet()
    {
        GamePlayer game = MainPanelTests.InWorld();
        Assert.Contains("MainPanel/Bg/Diary/Text: Collect wood[0/2]", game.Do("show"));
        Tools.PlayerGatherTWO(202, 1);
        MainPanelTests.Main.Refresh();
        Assert.Contains("MainPanel/Bg/Diary/Text: Collect wood[1/2]", game.Do("show"));
        // The goal is 2 wood: 1 gave [1/2], and this second one meets it. After 0.6 s, GuideId
        // moves to 2.
        Tools.PlayerGatherTWO(202, 1);
        MainPanelTests.Main.Refresh();
        game.Do("wait 0.6");
        Assert.Equal(2, MainPanelTests.Arch.GuideId);
        Assert.Contains("MainPanel/Bg/Diary/Text: Reach level 2[1/2]", game.Do("show"));
        MainPanelTests.Click(game, "Diary");
        string shown = game.Do("show");
        // The met step ends with 506 and the open one with 505.
        Assert.Contains("Diray1/End: " + Tools.StrHin(506), shown);
        Assert.Contains("Diray2/End: " + Tools.StrHin(505), shown);
    }
}
