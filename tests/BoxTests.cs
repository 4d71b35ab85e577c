/*
 * Tests the storage-box panel. AtBox adds a building with an apple stack to the saved data,
 * restarts, and opens the box with the Tool button, which shows the box grid beside the bag. Box
 * and Bag are path prefixes, because both contents name their cells Grid0 onward. Drags then move
 * stacks between and inside the two grids, and the results are read from the box's prop list and
 * from BagTests.At and IdAt.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoxTests
{
    const string Box = "BoxPanel/Bg/Scroll View/Viewport/Content/";
    const string Bag = "PackPanel/Bg/Pack/Scroll View/Viewport/Content/";

    // A saved storage box (building 6001, 10 cells) beside the player's spot with an apple stack
    // in cell 2; the game is entered again, which makes the box, and the Tool button opens it.
    static GamePlayer AtBox()
    {
        MainPanelTests.InWorld();
        // Grid 10 gives box cells Grid0 through Grid9. Num 2 is shown as Grid1, the same 1-based
        // numbering as the bag.
        Architecture box = new Architecture { ID = 6001, x = 37, y = 2, z = 38, Grid = 10 };
        box.prop.Add(new AcctonProp { Id = 201, Quantity = 4, Num = 2 });
        UiManager._Instance.playerdata.PlayerArchitecture.Add(box);
        Tools.UpdateAccount(DataManager._Instance.Curret);
        GamePlayer game = GamePlayer.Start(Application.persistentDataPath);
        MainPanelTests.Click(game, "EnterBtn");
        MainPanelTests.Click(game, "ArchiveItem(Clone)#1");
        MainPanelTests.Click(game, "StarGameBtn");
        // Three Wood go into bag cell 1 after entering the world, so they are in the bag when the
        // box opens.
        MainPanelTests.Give(202, 3, 1);
        game.Do("wait 0.5");
        MainPanelTests.Click(game, "Tool");
        game.Do("wait 0.1");
        return game;
    }

    static AcctonProp InBox(int num)
    {
        // Expects the box added by AtBox to be the first building. Unlike BagTests.At, it gives
        // null for an empty cell.
        return UiManager._Instance.playerdata.PlayerArchitecture[0].prop.FirstOrDefault(p => p.Num == num);
    }

    [Fact]
    public void TheToolAtABoxShowsTheBagBesideTheBoxAndAClickShowsAnItem()
    {
        GamePlayer game = AtBox();
        string shown = game.Do("show");
        Assert.Contains(Box + "Grid9\n", shown);
        Assert.Contains(Box + "Grid1/PackPanelItem(Clone)/Quantity: 4", shown);
        Assert.Contains(Bag + "Grid0/PackItem/Quantity: 3", shown);
        // The PackPanelItem prefab's selection frame starts hidden (BoxPanelCtrl.RefreshTwo leaves it
        // as the prefab holds it); a placeholder's child starts shown.
        game.Find("Grid1/PackPanelItem(Clone)").transform.Find("Image").gameObject.SetActive(false);
        MainPanelTests.Click(game, "Grid1/PackPanelItem(Clone)");
        shown = game.Do("show");
        Assert.Contains("BoxPanel/Bg/Image/Name: Apple", shown);
        Assert.Contains("BoxPanel/Bg/Image/Show: " + Tools.StrHin(52201), shown);
        MainPanelTests.Click(game, "Grid0/PackItem");
        shown = game.Do("show");
        // Clicking a bag item sets the box's Show line to 743 and opens the bag's item panel.
        Assert.Contains("BoxPanel/Bg/Image/Show: " + Tools.StrHin(743), shown);
        Assert.Contains("PropShowPanel/Bg/Name: Wood", shown);
        // The box's ShutBtn closes the bag panel as well.
        MainPanelTests.Click(game, "BoxPanel/Bg/ShutBtn");
        shown = game.Do("show");
        Assert.DoesNotContain("BoxPanel", shown);
        Assert.DoesNotContain("PackPanel", shown);
    }

    [Fact]
    public void ItemsMoveBetweenTheBagAndTheBoxOnlyIntoFreeCellsAndInsideTheBox()
    {
        GamePlayer game = AtBox();
        BagTests.Drag(game, Bag + "Grid0/PackItem", Box + "Grid5");
        // Dropping onto the empty Grid5 puts the Wood in box cell 6 and empties bag cell 1.
        Assert.Equal(new[] { 202, 3, 0 }, new[] { InBox(6).Id, InBox(6).Quantity, BagTests.At(1) });
        BagTests.Drag(game, Box + "Grid1/PackPanelItem(Clone)", Bag + "Grid4");
        Assert.Equal(new[] { 201, 4 }, new[] { BagTests.IdAt(5), BagTests.At(5) });
        Assert.Null(InBox(2));
        // Bag cell 5 already holds apples, so this drop is refused and both stacks stay as they
        // were.
        BagTests.Drag(game, Box + "Grid5/PackPanelItem(Clone)", Bag + "Grid4/PackItem");
        Assert.Equal(new[] { 3, 4 }, new[] { InBox(6).Quantity, BagTests.At(5) });
        // A drop onto an empty box cell moves the stack within the box, from cell 6 to cell 1.
        BagTests.Drag(game, Box + "Grid5/PackPanelItem(Clone)", Box + "Grid0");
        Assert.Equal(new[] { 202, 0 }, new[] { InBox(1).Id, InBox(6) == null ? 0 : 1 });
        Assert.Contains(Box + "Grid0/PackPanelItem(Clone)/Quantity: 3", game.Do("show"));
    }
}
