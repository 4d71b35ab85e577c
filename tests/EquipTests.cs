/*
 * Checks the equip panel's weapon list and what wearing a weapon does to the archive, the Attack
 * stat and the player's body, through MainPanelTests helpers.
 */
using Xunit;

public class EquipTests
{
    /// <summary>
    /// Path prefix for the weapon entries; #n picks the n-th clone.
    /// </summary>
    const string Weapons = "AView/Viewport/Content/EquipItem(Clone)";

    [Fact]
    public void OwnedGearIsNamedTheWornOneMarkedAndWearingAnotherRebuildsTheBodyAndTheAttack()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "EquipBtn");
        string shown = game.Do("show");
        Assert.Contains(Weapons + "#1/Text: Bare Hands", shown);
        // The Image child marks the worn weapon.
        Assert.Contains(Weapons + "#1/Image", shown);
        Assert.Contains(Weapons + "#2/Text: Bow", shown);
        Assert.DoesNotContain(Weapons + "#2/Image", shown);
        Assert.Contains(Weapons + "#3/Text: " + Tools.StrHin(600), shown);
        Assert.Contains("EquipPanel/Bg/ClothingBtn/Text: HP + 10", shown);
        MainPanelTests.Click(game, Weapons + "#2");
        // Wearing the Bow sets Weapon to 2 and raises Attack from 10 to 15, matching its Attack +
        // 5 label.
        Assert.Equal(new[] { 2, 15 }, new[] { MainPanelTests.Arch.Weapon, MainPanelTests.Arch.Attack });
        shown = game.Do("show");
        Assert.Contains("EquipPanel/Bg/EquipBtn/Text: Attack + 5", shown);
        Assert.Contains(Weapons + "#2/Image", shown);
        // A WeaponR object must now exist under Body, inside the child named by WeaponRig.
        Assert.NotNull(MainPanelTests.Child(MainPanelTests.Child(MainPanelTests.Child(UiManager._Instance.player.transform, "Body"), UiManager._Instance.WeaponRig), "WeaponR"));
    }

    [Fact]
    public void AnUnownedWeaponIsRefusedWith601()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "EquipBtn");
        MainPanelTests.Click(game, Weapons + "#3");
        Assert.Contains(Tools.StrHin(601), game.Do("show"));
        // The refusal leaves Weapon at 1 and Attack at 10.
        Assert.Equal(new[] { 1, 10 }, new[] { MainPanelTests.Arch.Weapon, MainPanelTests.Arch.Attack });
    }
}
