/*
 * Covers the bag panel. Each test enters the world, puts stacks directly into playerdata with
 * MainPanelTests.Give, and opens the pack. Clicks and drags then act on the items, and the tests
 * read the results back from playerdata.AcctonProp through At and IdAt. Cells are numbered from 1
 * in the data (Num) but from 0 in the UI, so Grid0 is cell 1 and Grid14 is cell 15.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BagTests
{
    const int Apple = 201, Wood = 202, Bundle = 203;

    /// <summary>
    /// Arguments come in flat triples of id, quantity and cell. For example, (Apple, 3, 1) puts
    /// three apples in cell 1, which is Grid0. A count that is not a multiple of three runs past
    /// the array.
    /// </summary>
    static GamePlayer OpenBag(params int[] idQuantityCell)
    {
        GamePlayer game = MainPanelTests.InWorld();
        for (int i = 0; i < idQuantityCell.Length; i += 3)
        {
            MainPanelTests.Give(idQuantityCell[i], idQuantityCell[i + 1], idQuantityCell[i + 2]);
        }
        MainPanelTests.Click(game, "Pack");
        game.Do("wait 0.1");
        return game;
    }

    // Quantity in bag cell num (from 1), 0 when empty.
    public static int At(int num)
    {
        AcctonProp prop = UiManager._Instance.playerdata.AcctonProp.FirstOrDefault(p => p.Num == num);
        return prop == null ? 0 : prop.Quantity;
    }

    public static int IdAt(int num)
    {
        // Gives the item id in the cell, or 0 when the cell is empty. With FirstOrDefault, only
        // the first prop with that Num counts.
        AcctonProp prop = UiManager._Instance.playerdata.AcctonProp.FirstOrDefault(p => p.Num == num);
        return prop == null ? 0 : prop.Id;
    }

    // Drags the item at `from` and lets go over `to` with the player's drag (paths in quotes: they hold "Scroll View").
    internal static void Drag(GamePlayer game, string from, string to)
    {
        // The drag command must print nothing, so any message it returns fails the test.
        Assert.Equal("", game.Do("drag \"" + from + "\" \"" + to + "\""));
        game.Do("wait 0.02");
    }

    [Fact]
    public void TheBagHasACellPerGridAndAClickOnAnItemShowsIt()
    {
        GamePlayer game = OpenBag(Apple, 3, 1);
        string shown = game.Do("show");
        // Fifteen cells means Grid0 through Grid14 and no Grid15. The Lock buttons are listed in
        // the same content.
        Assert.Contains("Content/Grid14\n", shown);
        Assert.DoesNotContain("Content/Grid15", shown);
        Assert.Contains("Content/Lock#5 [button]", shown);
        Assert.Contains("Content/Grid0/PackItem/Quantity: 3", shown);
        MainPanelTests.Click(game, "Grid0/PackItem");
        Assert.Contains("PropShowPanel/Bg/Name: Apple", game.Do("show"));
        // A second click on the same item hides the item panel again.
        MainPanelTests.Click(game, "Grid0/PackItem");
        Assert.DoesNotContain("PropShowPanel", game.Do("show"));
    }

    [Fact]
    public void DroppingAnItemMergesOverflowsSwapsAndMoves()
    {
        GamePlayer game = OpenBag(Apple, 3, 1, Apple, 4, 2, Wood, 1, 3, Apple, 9, 4);
        // Cells hold Apple 3, Apple 4, Wood 1 and Apple 9. Dropping 3 onto 4 merges them into 7.
        // Dropping 7 onto 9 fills the target to 10 and leaves 6 behind. Dropping onto the full 10
        // swaps the two stacks.
        Drag(game, "Grid0/PackItem", "Grid1/PackItem");
        Assert.Equal(new[] { 0, 7 }, new[] { At(1), At(2) });
        Drag(game, "Grid1/PackItem", "Grid3/PackItem");
        Assert.Equal(new[] { 6, 10 }, new[] { At(2), At(4) });
        Drag(game, "Grid1/PackItem", "Grid3/PackItem");
        Assert.Equal(new[] { 10, 6 }, new[] { At(2), At(4) });
        // Dropping onto an empty cell moves the stack. Dropping onto a different item swaps them,
        // which is how Apple 10 ends up in cell 6, shown as Grid5.
        Drag(game, "Grid2/PackItem", "Grid5");
        Assert.Equal(new[] { 0, Wood }, new[] { IdAt(3), IdAt(6) });
        Drag(game, "Grid5/PackItem", "Grid1/PackItem");
        Assert.Equal(new[] { Wood, Apple }, new[] { IdAt(2), IdAt(6) });
        Assert.Contains("Content/Grid5/PackItem/Quantity: 10", game.Do("show"));
    }

    [Fact]
    public void SplitHalvesTheSelectedStackIntoAFreeCellButNotInAFullBag()
    {
        GamePlayer game = OpenBag(Apple, 5, 1);
        MainPanelTests.Click(game, "Grid0/PackItem");
        MainPanelTests.Click(game, "SplitBtn");
        // Five splits into 3 left in place and 2 in the first free cell. With all 15 cells full,
        // the split is refused and nothing changes. The selection carries over from the first
        // click.
        Assert.Equal(new[] { 3, 2 }, new[] { At(1), At(2) });
        for (int num = 3; num <= 15; num++)
        {
            MainPanelTests.Give(Wood, 1, num);
        }
        MainPanelTests.Click(game, "SplitBtn");
        Assert.Equal(15, UiManager._Instance.playerdata.AcctonProp.Count);
        Assert.Equal(3, At(1));
    }

    [Fact]
    public void FoodHealsFeedsAndLevelsUp()
    {
        GamePlayer game = OpenBag(Apple, 2, 1);
        MainPanelTests.Arch.Hp = 50;
        MainPanelTests.Arch.PlayerPower = 50;
        MainPanelTests.Click(game, "Grid0/PackItem");
        MainPanelTests.Click(game, "UseBtn");
        Archive arch = MainPanelTests.Arch;
        // A single apple takes the player from level 1 to 2. Hp ends at the new MaxHp of 110,
        // PlayerPower goes from 50 to 70, one apple remains, and the HUD shows Lv 2.
        Assert.Equal(new[] { 2, 50, 200, 110, 110, 70, 1 }, new[] { arch.LV, arch.Exp, arch.MaxExp, arch.MaxHp, arch.Hp, arch.PlayerPower, At(1) });
        Assert.Contains("MainPanel/Bg/Lv: 2", game.Do("show"));
    }

    [Fact]
    public void UseRefusesAMaterialAndABundleWithoutRoomAndOpensABundleWithRoom()
    {
        GamePlayer game = OpenBag(Wood, 1, 1, Bundle, 1, 2);
        MainPanelTests.Click(game, "Grid0/PackItem");
        MainPanelTests.Click(game, "UseBtn");
        // Wood is a material, so it gives 503 and stays. The bundle in cell 2 then has no free
        // cell, because cells 3 to 15 are filled, so it gives 501 "1" 502 and is kept.
        Assert.Contains(Tools.StrHin(503), game.Do("show"));
        Assert.Equal(1, At(1));
        for (int num = 3; num <= 15; num++)
        {
            MainPanelTests.Give(Apple, 1, num);
        }
        MainPanelTests.Click(game, "Grid1/PackItem");
        MainPanelTests.Click(game, "UseBtn");
        Assert.Contains(Tools.StrHin(501) + "1" + Tools.StrHin(502), game.Do("show"));
        Assert.Equal(1, At(2));
        UiManager._Instance.playerdata.AcctonProp.RemoveAll(p => p.Num > 2);
        // The bundle is still selected. Once cells are freed it opens: the one Wood in cell 1 plus
        // the bundle's contents give a total of 6.
        MainPanelTests.Click(game, "UseBtn");
        Assert.Equal(0, At(2));
        Assert.Equal(6, Tools.NowPropNum(Wood));
    }

    [Fact]
    public void DiscardDropsTheSelectedStackAndTidyMergesAndSorts()
    {
        GamePlayer game = OpenBag(Wood, 3, 1, Bundle, 1, 2, Apple, 4, 3, Wood, 5, 5, Bundle, 1, 7);
        MainPanelTests.Click(game, "Grid6/PackItem");
        // Grid6 is cell 7, the second bundle, so one bundle is left.
        MainPanelTests.Click(game, "CancelBtn");
        Assert.Equal(1, Tools.NowPropNum(Bundle));
        MainPanelTests.Click(game, "Tidy");
        // Tidy merges Wood 3 and 5 into 8 and sorts by id (201, 202, 203), leaving cell 4 empty.
        Assert.Equal(new[] { Apple, Wood, Bundle, 0 }, new[] { IdAt(1), IdAt(2), IdAt(3), IdAt(4) });
        Assert.Equal(new[] { 4, 8, 1 }, new[] { At(1), At(2), At(3) });
    }

    [Fact]
    public void AnItemDroppedOnShortcutAIsUsedFromTheHudAndClearedFromTheBag()
    {
        GamePlayer game = OpenBag(Apple, 2, 4);
        // ShortcutA is the slot in the bag, and Shortcut_A is its button on the HUD. The drop only
        // assigns the id, and the apples stay in cell 4.
        Drag(game, "Grid3/PackItem", "ShortcutA");
        Assert.Equal(Apple, MainPanelTests.Arch.ShortcutA);
        Assert.Contains("MainPanel/Bg/Shortcut_A/Text: 2", game.Do("show"));
        MainPanelTests.Click(game, "ShutBtn");
        MainPanelTests.Click(game, "Shortcut_A");
        Assert.Equal(1, At(4));
        MainPanelTests.Click(game, "Pack");
        MainPanelTests.Click(game, "ShortcutA");
        // Clicking the bag slot clears it to 0. The HUD button then gives 504 and uses nothing.
        Assert.Equal(0, MainPanelTests.Arch.ShortcutA);
        MainPanelTests.Click(game, "ShutBtn");
        MainPanelTests.Click(game, "Shortcut_A");
        Assert.Contains(Tools.StrHin(504), game.Do("show"));
        Assert.Equal(1, At(4));
        // A bundle used from the HUD with no free cell is refused and kept.
        for (int num = 1; num <= 15; num++)
        {
            if (num != 4) MainPanelTests.Give(Bundle, 1, num);
        }
        // The shortcut is set directly, because every cell except 4 holds a bundle and no free
        // cell is left for the bundle to open into.
        MainPanelTests.Arch.ShortcutA = Bundle;
        MainPanelTests.Click(game, "Shortcut_A");
        Assert.Contains(Tools.StrHin(501) + "1" + Tools.StrHin(502), game.Do("show"));
        Assert.Equal(1, At(5));
    }
}
