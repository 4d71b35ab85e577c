/*
 * Rebuilds the broken well in a new home game. AtBrokenWell gives wood and gold, puts the player
 * one unit off the well on x and z, and waits one step so Opt becomes 12. It then opens the
 * Rebuild panel with Tool. One test pays the cost; the other checks that each shortfall changes
 * nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RebuildTests
{
    static Data Slot { get { return BuildTests.Slot; } }

    static GameObject Spawned(string name)
    {
        // Matches the "(Clone)" suffix Unity gives instantiated objects, and only among root
        // objects.
        return EngineLoop.Roots.FirstOrDefault(o => o.name == name + "(Clone)");
    }

    // A new game with `wood` wood and `gold` gold, the player put beside the broken well and its Rebuild panel open.
    static GamePlayer AtBrokenWell(int wood, int gold)
    {
        GamePlayer game = BuildTests.Home();
        Tools.PlayerGatherTWO(202, wood);
        Slot.AcctonArchive[0].Gold = gold;
        UiManager._Instance.player.transform.position = Spawned("BrokenWell").transform.position + new Vector3(1, 0, 1);
        game.Do("wait 0.02");
        Assert.Equal(12, UiManager._Instance.MainPanelManager.MainPanelctrl.Opt);
        game.Do("click Tool");
        return game;
    }

    [Fact]
    public void WithTheGoldAndWoodTheBrokenWellBecomesTheWellAndItsBackpackIsUnlocked()
    {
        GamePlayer game = AtBrokenWell(5, 100);
        string shown = game.Do("show");
        Assert.Contains("ReBuildPanel/Bg/BuildName: Broken Well", shown);
        Assert.Contains("RebBuildItem(Clone)/Name: Wood × 3", shown);
        Assert.Contains("ReBuildPanel/Bg/Gold: Need 50 Gold", shown);
        // Starting from 5 wood and 100 gold, the rebuild takes 3 and 50, leaving 2 and 50. It also
        // sets Mw to 5, backpack 1 to state 2, and completed record 1's Npcid from 5001 to 5002.
        game.Do("click ReBuild");
        Assert.Equal(2, Tools.PropNum(202));
        Assert.Equal(50, Slot.AcctonArchive[0].Gold);
        Assert.Equal(5, Slot.AcctonArchive[0].Mw);
        Assert.Equal(2, Slot.AcctonBack.Single(b => b.Id == 1).State);
        Assert.Equal(5002, Slot.completed.Single(c => c.Id == 1).Npcid);
        Assert.Contains(Tools.StrHin(641) + Tools.StrHin(42001), game.Do("show"));
        // The broken well is removed and a Well stands at (45, 2, 35).
        Assert.Null(Spawned("BrokenWell"));
        Assert.Equal(new Vector3(45, 2, 35), Spawned("Well").transform.position);
        Assert.False(UiManager._Instance.ReBuildPanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void ShortOfGoldShows536AndShortOfWoodShows524AndNothingIsTaken()
    {
        GamePlayer game = AtBrokenWell(2, 49);
        // Gold is checked before wood. With 49 gold and too little wood, the toast is 536. At
        // exactly 50 gold, the same 2 wood gives 524, and nothing is taken.
        game.Do("click ReBuild");
        Assert.Contains(Tools.StrHin(536), game.Do("show"));
        Slot.AcctonArchive[0].Gold = 50;
        game.Do("click ReBuild");
        Assert.Contains(Tools.StrHin(524), game.Do("show"));
        Assert.Equal(2, Tools.PropNum(202));
        Assert.Equal(50, Slot.AcctonArchive[0].Gold);
        Assert.Equal(5001, Slot.completed.Single(c => c.Id == 1).Npcid);
        Assert.NotNull(Spawned("BrokenWell"));
    }
}
