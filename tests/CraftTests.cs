/*
 * Checks the Workshop's Make panel: picking a recipe, paying wood and energy, timing the job and
 * collecting it. AtWorkshop builds a learned Workshop beside the player through BuildTests and
 * opens the panel with Tool. Each test then reads the panel text and the Workshop's Architecture
 * record.
 */
using System.Linq;
using Xunit;

public class CraftTests
{
    static Data Slot { get { return BuildTests.Slot; } }

    static MakePanelCtrl Make { get { return UiManager._Instance.MakePanelManager.MakePanelctrl; } }

    // A new game with `wood` wood, the Workshop learned and built beside the player, and its Make panel open.
    static GamePlayer AtWorkshop(int wood)
    {
        GamePlayer game = BuildTests.Home();
        Tools.PlayerGatherTWO(202, wood);
        Slot.AcctonBook.First(b => b.Id == 2).state = 2;
        BuildTests.BuildBeside(game, 1, 2);
        // Opt 7 comes before Tool opens the Make panel.
        Assert.Equal(7, UiManager._Instance.MainPanelManager.MainPanelctrl.Opt);
        game.Do("click Tool");
        return game;
    }

    [Fact]
    public void AtTheWorkshopAPickedRecipeTimesTwoTakesItsWoodAndEnergyAndAfterItsTimeIsCollectedIntoTheBag()
    {
        GamePlayer game = AtWorkshop(10);
        Assert.Contains("MakeItem(Clone)/Text: Plank", game.Do("show"));
        game.Do("click Grid(Clone)#2/MakeItem(Clone)");
        // AddBtn raises the count to 2, and the panel then shows Wood × 4 and an energy cost of
        // 21.
        game.Do("click AddBtn");
        string shown = game.Do("show");
        Assert.Contains("MakePanel/Bg/NameText: Plank", shown);
        Assert.Contains("MaterialsOne/ShowItem(Clone)/Text: Wood × 4", shown);
        Assert.Contains("MakePanel/Bg/LTime: Time: 10 s", shown);
        Assert.Contains("MakePanel/Bg/CosEp: Energy cost: 21", shown);
        game.Do("click ProductionBtn");
        // Of the 10 wood, the Workshop and the job together leave 1; energy drops to 100 − 21 =
        // 79.
        Assert.Equal(1, Tools.PropNum(202));
        Assert.Equal(79, Slot.AcctonArchive[0].PlayerPower);
        Architecture workshop = Slot.PlayerArchitecture.Single();
        // The record holds the job: busy flag 1, recipe 2 and count 2.
        Assert.Equal(new[] { 1, 2, 2 }, new[] { workshop.isManufacture, workshop.MakingObj, workshop.MakingNumberObj });
        // Just past the 10 s job time the button reads Collect. Collecting adds 2 of item 204 and
        // clears the flag.
        game.Do("wait 10.1");
        Assert.Contains("ProductionBtn/Text: Collect", game.Do("show"));
        game.Do("click ProductionBtn");
        Assert.Equal(2, Tools.PropNum(204));
        Assert.Equal(0, workshop.isManufacture);
    }

    [Fact]
    public void AnUnlearnedRecipeShortMaterialsAndShortEnergyAreRefusedWithTheirTexts()
    {
        GamePlayer game = AtWorkshop(6);
        game.Do("click Grid(Clone)#1/MakeItem(Clone)");
        // Recipe 1 is not learned and is refused with 662.
        Assert.Contains(Tools.StrHin(662), game.Do("show"));
        game.Do("click Grid(Clone)#2/MakeItem(Clone)");
        game.Do("click ProductionBtn");
        Assert.Contains(Tools.StrHin(HinTX.材料不足), game.Do("show"));
        Tools.PlayerGatherTWO(202, 1);
        // With the wood topped up, 9 energy is below the job's cost; the refusal takes no wood, so
        // 2 remain.
        Slot.AcctonArchive[0].PlayerPower = 9;
        game.Do("click SelectBtn");
        game.Do("click Grid(Clone)#2/MakeItem(Clone)");
        game.Do("click ProductionBtn");
        Assert.Contains(Tools.StrHin(HinTX.行动力不足), game.Do("show"));
        Assert.Equal(2, Tools.PropNum(202));
        Assert.Equal(0, Slot.PlayerArchitecture.Single().isManufacture);
    }

    // The job's start is kept as a clock time (Architecture.UpTime): 4 s before, as if the workshop were left that long.
    [Fact]
    public void ReopeningABusyWorkshopShowsTheRunningJobAndAFullBagCannotCollectIt()
    {
        GamePlayer game = AtWorkshop(10);
        game.Do("click Grid(Clone)#2/MakeItem(Clone)");
        game.Do("click ProductionBtn");
        game.Do("click BackBtn");
        // Moving UpTime back 4 leaves 6 of the 10 s.
        Slot.PlayerArchitecture.Single().UpTime -= 4;
        game.Do("click Tool");
        game.Do("wait 0.1");
        string shown = game.Do("show");
        Assert.Contains("MakePanel/Bg/NameText: Plank × 1", shown);
        Assert.Contains("MakePanel/Bg/LTime: Time: 6 s", shown);
        game.Do("wait 6");
        // Every bag cell from 1 to GridNumber is filled with item 201, so the planks have no free
        // cell.
        for (int cell = 1; cell <= Slot.AcctonArchive[0].GridNumber; cell++)
        {
            Slot.AcctonProp.Add(new AcctonProp { Id = 201, Num = cell, Quantity = 10 });
        }
        game.Do("click ProductionBtn");
        Assert.Contains(Tools.StrHin(HinTX.可用物品列表不足), game.Do("show"));
        Assert.Equal(0, Tools.PropNum(204));
        // te stays 3 after the refused collect, and no 204 was added.
        Assert.Equal(3, Make.te);
    }
}
