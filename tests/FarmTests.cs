/*
 * Checks the Field: planting a crop for seeds and energy, its growth, and harvesting it like any
 * resource, after which the Field can be planted again. AtField gives 1 wood for the Field and the
 * asked number of seeds (item 205), builds the Field beside the player and opens its Farm panel.
 * The tests then read the panel, the archive's energy and the Field's Architecture record.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FarmTests
{
    static Data Slot { get { return BuildTests.Slot; } }

    static PlayerMoveAi Player { get { return UiManager._Instance.player.GetComponent<PlayerMoveAi>(); } }

    // A new game with `seeds` seeds and a Field built beside the player, its Farm panel open.
    static GamePlayer AtField(int seeds)
    {
        GamePlayer game = BuildTests.Home();
        Tools.PlayerGatherTWO(202, 1);
        Tools.PlayerGatherTWO(205, seeds);
        BuildTests.BuildBeside(game, 2, 0);
        // Opt is 8 here, while the Workshop gives 7.
        Assert.Equal(8, UiManager._Instance.MainPanelManager.MainPanelctrl.Opt);
        game.Do("click Tool");
        return game;
    }

    [Fact]
    public void APlantedCropTakesItsSeedAndEnergyGrowsForItsTimeAndIsThenGatheredLikeAnyResource()
    {
        GamePlayer game = AtField(2);
        game.Do("click MakeItem(Clone)");
        string shown = game.Do("show");
        Assert.Contains("FarmPanel/Bg/NameText: Apple", shown);
        Assert.Contains("MaterialsTwo/FarmItem(Clone)/Text: Seeds × 1", shown);
        Assert.Contains("FarmPanel/Bg/LTime: Growth time: 10 s", shown);
        Assert.Contains("FarmPanel/Bg/CostEp: Energy cost: 5", shown);
        game.Do("click ProductionBtn");
        // Planting takes 1 of the 2 seeds and 5 energy, so energy drops to 100 − 5 = 95. The Field
        // records crop 7001 and the panel closes.
        Assert.Equal(1, Tools.PropNum(205));
        Assert.Equal(95, Slot.AcctonArchive[0].PlayerPower);
        Assert.Equal(7001, Slot.PlayerArchitecture.Single().Farm);
        Assert.False(UiManager._Instance.FarmPanelManager.gameObject.activeSelf);
        game.Do("wait 0.02");
        // Player.go holds the sapling the player now faces.
        GameObject crop = Player.go;
        Assert.Equal("AppleSapling(Clone)", crop.name);
        game.Do("click Tool");
        // Tool on a crop still growing shows 516.
        Assert.Contains(Tools.StrHin(516), game.Do("show"));
        game.Do("wait 10");
        Assert.Equal(2, crop.GetComponent<BotanyInteraction>().CountFrequency);
        game.Do("click Tool");
        // The Work event gathers the grown crop: 2 of item 201, matching its CountFrequency of 2.
        game.Do("event Body Work");
        Assert.Equal(2, Tools.PropNum(201));
        game.Do("wait 0.02");
        // Unity's == treats a destroyed object as null: the harvested crop is gone and the Field
        // is free again.
        Assert.True(crop == null);
        Assert.Equal(0, Slot.PlayerArchitecture.Single().isManufacture);
        Assert.Equal(8, UiManager._Instance.MainPanelManager.MainPanelctrl.Opt);
        game.Do("click Tool");
        game.Do("click MakeItem(Clone)");
        // Replanting takes the last seed.
        game.Do("click ProductionBtn");
        Assert.Equal(0, Tools.PropNum(205));
        Assert.Equal(1, Slot.PlayerArchitecture.Single().isManufacture);
    }

    [Fact]
    public void PlantingShortOfEnergyShows513AndShortOfSeedsShows511()
    {
        GamePlayer game = AtField(0);
        game.Do("click MakeItem(Clone)");
        // 4 is 1 under the 5 a planting costs, so 513 is shown. With energy back at 100 and no
        // seeds, 511 is shown and the energy is left untouched.
        Slot.AcctonArchive[0].PlayerPower = 4;
        game.Do("click ProductionBtn");
        Assert.Contains(Tools.StrHin(513), game.Do("show"));
        Slot.AcctonArchive[0].PlayerPower = 100;
        game.Do("click ProductionBtn");
        Assert.Contains(Tools.StrHin(511), game.Do("show"));
        Assert.Equal(0, Slot.PlayerArchitecture.Single().isManufacture);
        Assert.Equal(100, Slot.AcctonArchive[0].PlayerPower);
    }
}
