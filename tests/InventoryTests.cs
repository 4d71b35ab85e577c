/*
 * Fills the bag, the pet bag and one storage box, clicks Inventory, and checks four things: the
 * saved gold, the total shown for each prop, the pile counter, and that the pile button leaves
 * MaxPile at 0.
 */
using System.IO;
using Xunit;

public class InventoryTests
{
    [Fact]
    public void InventorySavesAndTotalsTheBagThePetBagAndTheBoxesAndItsAdGrantsNothing()
    {
        GamePlayer game = MainPanelTests.InWorld();
        Data slot = UiManager._Instance.playerdata;
        MainPanelTests.Give(201, 3, 1);
        MainPanelTests.Give(202, 600, 2);
        slot.petGrid.Add(new PetGrid { Id = 201, Quantity = 4, Number = 1 });
        Architecture box = new Architecture { ID = 1, Grid = 4 };
        box.prop.Add(new AcctonProp { Id = 202, Quantity = 600, Num = 1 });
        slot.PlayerArchitecture.Add(box);
        MainPanelTests.Arch.Gold = 777;
        MainPanelTests.Click(game, "Inventory");
        Assert.Contains("\"Gold\":777", File.ReadAllText(Path.Combine(Tools.AccountStr, "Accout.txt")));
        string shown = game.Do("show");
        Assert.Contains(Tools.StrHin(91), shown);
        // The totals are worked out across all the stores. Prop 201 is the bag's 3 plus the pet
        // bag's 4, which is 7. Prop 202 is 600 in the bag plus 600 in the box, which is 1200 and
        // shows as 999+. Only two props exist, so there is no third entry.
        Assert.Contains("Content/Prop0/Text: 7", shown);
        Assert.Contains("Content/Prop1/Text: 999+", shown);
        Assert.DoesNotContain("Content/Prop2", shown);
        Assert.Contains("InventoryPanel/Bg/Image/PileNum: 20 / 99", shown);
        MainPanelTests.Click(game, "PileBtn");
        Assert.Equal(0, MainPanelTests.Arch.MaxPile);
    }
}
