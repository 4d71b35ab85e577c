/*
 * Drives the main panel of a new game in the home map. It also provides the helpers other test
 * classes use: InWorld to reach the world, Click, Arch, Main, Give and Child. The tests cover the
 * map name, gold and Hp, camera spin and reset, crouching, riding, the tool icon and charging the
 * bow.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainPanelTests
{
    // A new game on the first slot, in the home map with the main panel shown.
    public static GamePlayer InWorld()
    {
        GamePlayer game = StartTests.NewGame();
        // Three clicks in a row enter through the update panel, pick the first archive item and
        // start the game. Each click goes through Click, so a step that fails stops the test right
        // there.
        Click(game, "EnterBtn");
        Click(game, "ArchiveItem(Clone)#1");
        Click(game, "StarGameBtn");
        return game;
    }

    // A click that must reach an active object.
    internal static void Click(GamePlayer game, string path)
    {
        // Assert.Equal against an empty string makes any returned text fail the test at the click
        // itself, not at a later assertion.
        Assert.Equal("", game.Do("click " + path));
    }

    /// <summary>
    /// The property is read again on every use, so it follows whichever game UiManager currently
    /// holds.
    /// </summary>
    public static Archive Arch { get { return UiManager._Instance.playerdata.AcctonArchive[0]; } }

    public static MainPanelCtrl Main { get { return UiManager._Instance.MainPanelManager.MainPanelctrl; } }

    // Puts Quantity of prop Id in bag cell Num (from 1).
    internal static void Give(int id, int quantity, int num)
    {
        // Each call adds a separate record and does not merge with one of the same Id. Two calls
        // for the same prop therefore make two records.
        UiManager._Instance.playerdata.AcctonProp.Add(new AcctonProp { Id = id, Quantity = quantity, Num = num });
    }

    // The child of that name, without Transform.Find, which makes a missing child on a placeholder.
    public static Transform Child(Transform t, string name)
    {
        // Only direct children are searched, not deeper ones. When no name matches, the result is
        // null.
        foreach (Transform child in t)
        {
            if (child.name == name) return child;
        }
        return null;
    }

    static string Sprite(Image image)
    {
        // An image with no sprite gives null, so the comparison fails cleanly instead of throwing.
        return image.sprite == null ? null : image.sprite.name;
    }

    [Fact]
    public void TheMapNameShowsOnEntryAndHidesAndTheNumbersFollowTheSlot()
    {
        GamePlayer game = InWorld();
        Assert.Contains("MainPanel/Bg/MapName/Text: Home", game.Do("show"));
        // After two seconds the map name is gone from the shown tree.
        game.Do("wait 2");
        Assert.DoesNotContain("MapName", game.Do("show"));
        Arch.Gold = 250;
        Arch.Hp = 40;
        // Refresh runs after Gold and Hp are set, so the panel reads the new values.
        Main.Refresh();
        string shown = game.Do("show");
        Assert.Contains("MainPanel/Bg/Gold: 250", shown);
        Assert.Contains("MainPanel/Bg/P/Hp/Text/Text: 40 / 100", shown);
    }

    [Fact]
    public void SpinTurnsTheCameraAQuarterAndRenewPutsItBack()
    {
        GamePlayer game = InWorld();
        // The short wait comes before the position and yaw are read, so these are the values Renew
        // must restore.
        game.Do("wait 0.1");
        Vector3 position = Camera.main.transform.position;
        float turn = Camera.main.transform.eulerAngles.y;
        Click(game, "SpinBtn");
        // Yaw is compared modulo 360 to two decimal places. For example, a start of 300 expects 30
        // after one spin.
        Assert.Equal((turn + 90) % 360, Camera.main.transform.eulerAngles.y, 2);
        Assert.NotEqual(position, Camera.main.transform.position);
        Click(game, "RenewBtn");
        Assert.Equal(position, Camera.main.transform.position);
        Assert.Equal(turn, Camera.main.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void SkillCrouchesAndStandsUp()
    {
        GamePlayer game = InWorld();
        PlayerMoveAi move = UiManager._Instance.player.GetComponent<PlayerMoveAi>();
        Click(game, "SkillBtn");
        Assert.Equal(Switch.Crouch, move.switcher);
        Click(game, "SkillBtn");
        Assert.Equal(Switch.NormalIdle, move.switcher);
    }

    [Fact]
    public void RideWithoutAMountOpensTheCharacterSheet()
    {
        GamePlayer game = InWorld();
        Click(game, "Ride");
        // With the default archive, Ride opens the profile sheet instead, and isplayerMount stays
        // 0.
        Assert.Contains("AccoutDesPanel/Bg/Title: Profile", game.Do("show"));
        Assert.Equal(0, UiManager._Instance.isplayerMount);
    }

    [Fact]
    public void RideRefusesOnAMapWithoutRidingAndMountsAndDismountsElsewhere()
    {
        GamePlayer game = InWorld();
        Arch.Car = 1;
        Click(game, "Ride");
        // Car 1 on the home map is refused with text 636. After MapInto(302) and a short wait, the
        // same button mounts and adds a Car child under the player. A second press dismounts and
        // removes it.
        Assert.Contains(Tools.StrHin(636), game.Do("show"));
        Assert.Equal(0, UiManager._Instance.isplayerMount);

        Tools.MapInto(302);
        game.Do("wait 0.1");
        Click(game, "Ride");
        Assert.Equal(1, UiManager._Instance.isplayerMount);
        Assert.NotNull(Child(UiManager._Instance.player.transform, "Car"));
        Click(game, "Ride");
        Assert.Equal(0, UiManager._Instance.isplayerMount);
        Assert.Null(Child(UiManager._Instance.player.transform, "Car"));
    }

    [Fact]
    public void TheToolIconFollowsTheTargetAndTheWornWeapon()
    {
        GamePlayer game = InWorld();
        Arch.Weapon = 2;
        Main.Refresh();
        // Weapon 2 shows sprite 1002. Walking to the target that sets Opt to 5 switches the icon
        // to 104.
        Assert.Equal("1002", Sprite(UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop));
        game.Do("joy -0.141 0.99");
        game.Do("wait 2.2");
        game.Do("joy 0 0");
        Assert.Equal(5, Main.Opt);
        Assert.Equal("104", Sprite(UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop));
    }

    [Fact]
    public void HoldingTheToolButtonChargesTheBowWithinItsRange()
    {
        GamePlayer game = InWorld();
        game.Do("hold Tool 0.5");
        // With the default weapon, holding Tool charges nothing. With weapon 2 the laser turns on,
        // and half a second gives a charge between 2 and 3.2. Ten seconds stops between 8 and
        // 8.05, so the charge is capped near 8.
        Assert.Equal(0, Main.longPress);
        Arch.Weapon = 2;
        game.Do("hold Tool 0.5");
        Assert.True(UiManager._Instance.player.GetComponent<PlayerMoveAi>().Laser.enabled);
        Assert.InRange(Main.longPress, 2f, 3.2f);
        game.Do("hold Tool 10");
        Assert.InRange(Main.longPress, 8f, 8.05f);
    }
}
