/*
 * Plays a new game on slot 1 from the start screen into the world and checks each step against the
 * live UiManager state, the DataManager, the active scene and the saved account. InWorld and Dead
 * set up the start, Arch reaches the first archive of the live slot, and Toast reads the last line
 * of the on-screen text. Tests set archive fields such as Gold, Hp or Crystal directly to reach a
 * branch, then drive the panels with click, type, slide and wait commands. Saved state is read
 * back through AccountTests.Saved, and BuildTests.Home reloads a saved game to check what survives
 * a quit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

// Entering the world, the character sheet, settings, death.
public class CharacterTests
{
    // A new game on slot 1, in the world.
    public static GamePlayer InWorld()
    {
        GamePlayer game = StartTests.NewGame();
        game.Do("click EnterBtn");
        game.Do("click ArchiveItem(Clone)#1");
        game.Do("click StarGameBtn");
        return game;
    }

    /// <summary>
    /// Writes through this archive take effect in the running game, as the rename and revive tests
    /// show.
    /// </summary>
    static Archive Arch()
    {
        return UiManager._Instance.playerdata.AcctonArchive[0];
    }

    static string Toast(GamePlayer game)
    {
        string shown = game.Do("show");
        // Keeps the last non-empty line. For "A\nB\n", TrimEnd gives "A\nB", the last newline is
        // at 1, and the text from 2, trimmed, is "B". With no newline the index is -1, so the
        // whole text is kept.
        return shown.Substring(shown.TrimEnd('\n').LastIndexOf('\n') + 1).TrimEnd('\n');
    }

    [Fact]
    public void ANewGameEntersMainWithThePlayerAtTheArchivesPlaceTheMapsObjectsAndTheHud()
    {
        GamePlayer game = InWorld();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // Same instance: Tools.PlayerCurretData and UiManager hold one slot object.
        Assert.Same(Tools.PlayerCurretData(), UiManager._Instance.playerdata);
        Assert.Equal(100, UiManager._Instance.playerdata.MapId);
        // (36, 2, 38) is the spawn on map 100; reset and both revives bring the player back here.
        Assert.Equal(new Vector3(36, 2, 38), UiManager._Instance.player.transform.position);
        string seen = game.Do("look");
        foreach (string thing in new[] { "Tree(Clone) [Res]", "Villager(Clone) [Npc]", "Bed(Clone) [Build]", "BrokenWell(Clone) [Build]" })
        {
            Assert.Contains(thing, seen);
        }
        string shown = game.Do("show");
        foreach (string line in new[] { "Name/Name: New Player", "Lv: 1", "P/Hp/Text/Text: 100 / 100", "P/Ep/Text/Text: 100 / 100",
            "Gold: 100", "Crystal: 100", "Food: 100", "Ore: 100", "Wood: 100", "MapName/Text: " + Tools.StrHin(20100) })
        {
            Assert.Contains("MainPanel/Bg/" + line, shown);
        }
    }

    [Fact]
    public void TravellingMakesTheOtherMapsWorldAndANewHudOnTheNewPlayer()
    {
        GamePlayer game = InWorld();
        // Cleared first, so the later true can only come from entering map 302.
        UiManager._Instance.isWhetherAttack = false;
        Tools.MapInto(302);
        game.Do("wait 0.1");
        // Map id 302 loads the scene named Map101; ids and scene names differ.
        Assert.Equal("Map101", SceneManager.GetActiveScene().name);
        Assert.Equal(302, UiManager._Instance.playerdata.MapId);
        Assert.True(UiManager._Instance.isWhetherAttack);
        string seen = game.Do("look");
        Assert.Contains("Wolf(Clone) [Enemy]", seen);
        Assert.DoesNotContain("Tree(Clone)", seen);
        string shown = game.Do("show");
        Assert.Contains("MainPanel/Bg/MapName/Text: " + Tools.StrHin(20302), shown);
        // No build button outside the home map.
        Assert.DoesNotContain("BuildBtn", shown);

        Assert.Equal(new Vector3(20, 2, 20), UiManager._Instance.player.transform.position);
        // The new player's move script must point at the joystick of the new HUD.
        Assert.Same(game.Find("MainPanel/Bg/Joystick").GetComponent<Joystick>(), UiManager._Instance.player.GetComponent<PlayerMoveAi>().end);
    }

    [Fact]
    public void PlayerButtonShowsTheSheetAndAFriendClickShowsThatFriend()
    {
        GamePlayer game = InWorld();
        game.Do("click PlayerBtn");
        string shown = game.Do("show");
        foreach (string line in new[] { "AccText: 1", "NameText [button]: New Player", "LvText: 1 / 10", "Mount/Text: " + Tools.StrHin(712),
            "Pet/Text: " + Tools.StrHin(713), "FImage/Image/Name: " + Tools.StrHin(31001), "FImage/Image/Guan: " + Tools.StrHin(598) + Tools.StrHin(36001) })
        {
            Assert.Contains("AccoutDesPanel/Bg/" + line, shown);
        }
        // Clicking friend 2 moves the marker Image from item 1 to item 2 and shows text 31002.
        game.Do("click FriendItem(Clone)#2");
        shown = game.Do("show");
        Assert.Contains("FImage/Image/Name: " + Tools.StrHin(31002), shown);
        Assert.Contains("Content/FriendItem(Clone)#2/Image", shown);
        Assert.DoesNotContain("Content/FriendItem(Clone)#1/Image", shown);
    }

    [Fact]
    public void RenameRefusesAnEmptyNameAndTooLittleGoldThenPays100()
    {
        GamePlayer game = InWorld();
        game.Do("click PlayerBtn");
        game.Do("click NameText");
        // An empty field is refused with 660, and nothing is charged.
        game.Do("type NameInputField");
        game.Do("click RenamePanel/Bg/Enter");
        Assert.Equal("NewsPanel(Clone)/Bg/Text: " + Tools.StrHin(660), Toast(game));
        Arch().Gold = 99;
        // 99 gold is 1 short of the 100 a rename takes, so 536 is shown.
        game.Do("type NameInputField Ann");
        game.Do("click RenamePanel/Bg/Enter");
        Assert.EndsWith("Text: " + Tools.StrHin(536), Toast(game));
        Arch().Gold = 150;
        // The field still holds Ann, so only the gold changed between tries: 150 − 100 = 50, and
        // both the slot name and the archive name become Ann.
        game.Do("click RenamePanel/Bg/Enter");
        Assert.Equal(new object[] { "Ann", "Ann", 50 }, new object[] { UiManager._Instance.playerdata.DaName, Arch().PlayerName, Arch().Gold });
        string shown = game.Do("show");
        Assert.Contains("AccoutDesPanel/Bg/NameText [button]: Ann", shown);
        Assert.Contains("MainPanel/Bg/Name/Name: Ann", shown);
        Assert.DoesNotContain("FriendItem(Clone)#3", shown);
        Assert.False(UiManager._Instance.RenamePanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void AHeadItemSetsTheSlotsFace()
    {
        GamePlayer game = InWorld();
        game.Do("click PlayerBtn");
        game.Do("click IconBtn");
        game.Do("click HeadPanelItem(Clone)#2");
        // Clone indices count from 1 and the face table from 0, so HeadPanelItem #2 picks face[1].
        Assert.Equal(DataManager._Instance.face[1].IconId, UiManager._Instance.playerdata.Face);
    }

    [Fact]
    public void AGatherItemPicksAnOwnedMountAndRefusesALockedPet()
    {
        GamePlayer game = InWorld();
        game.Do("click PlayerBtn");
        game.Do("click AccoutDesPanel/Bg/Mount");
        Assert.Contains("GatherItem(Clone)/Text: " + Tools.StrHin(43001), game.Do("show"));
        // Picking the owned mount stores 1 as Car and leaves the Mount label empty.
        game.Do("click GatherItem(Clone)");
        Assert.Equal(1, Arch().Car);
        Assert.Contains("AccoutDesPanel/Bg/Mount/Text: \n", game.Do("show"));
        Assert.Contains("GatherItem(Clone)/Image", game.Do("show"));

        game.Do("click AccoutDesPanel/Bg/Pet");
        Assert.Contains("GatherItem(Clone)/Text: " + Tools.StrHin(600), game.Do("show"));
        // The pet entry shows 600 and is locked: clicking it shows 601, and Pet stays 0.
        game.Do("click GatherItem(Clone)");
        Assert.EndsWith("Text: " + Tools.StrHin(601), Toast(game));
        Assert.Equal(0, Arch().Pet);
    }

    [Fact]
    public void MusicSoundAndLightSlidersSetTheArchiveAndSave()
    {
        GamePlayer game = InWorld();
        game.Do("click SetBtn");
        game.Do("slide MusicSlider 0.2");
        game.Do("slide SoundSlider 0.3");
        game.Do("slide LightSlider 0.9");
        Archive saved = AccountTests.Saved()[0].AcctonData[0].AcctonArchive[0];
        // The slid Light of 0.9 is saved as 1 and gives an intensity of 1.6. Music goes to the
        // canvas AudioSource and sound to UiManager.Sound.
        Assert.Equal(new[] { 0.2f, 0.3f, 1f }, new[] { saved.Music, saved.Sound, saved.Light });
        Assert.Equal(1.6f, UiManager._Instance.Directionallight.GetComponent<Light>().intensity);
        Assert.Equal(0.2f, UiManager._Instance.Canvas.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, UiManager._Instance.Sound);
    }

    [Fact]
    public void TheEffectsButtonSwitchesTheCameraEffectsAndItsLabel()
    {
        GamePlayer game = InWorld();
        game.Do("click SetBtn");
        game.Do("click EffBtn");
        // Effects switch Bloom on the main camera and Eff between 1 and 0, with label 668 when on
        // and 669 when off.
        Assert.True(Camera.main.GetComponent<Bloom>().enabled);
        Assert.Equal(1, Arch().Eff);
        Assert.Contains("SetPanel/Bg/EffBtn/Text: " + Tools.StrHin(668), game.Do("show"));
        game.Do("click EffBtn");
        Assert.False(Camera.main.GetComponent<Bloom>().enabled);
        Assert.Equal(0, Arch().Eff);
        Assert.Contains("SetPanel/Bg/EffBtn/Text: " + Tools.StrHin(669), game.Do("show"));
    }

    [Fact]
    public void SavedDayNightAndEffectsAreInForceOnEnteringAgain()
    {
        GamePlayer game = InWorld();
        Assert.False(Camera.main.GetComponent<Bloom>().enabled);
        game.Do("click SetBtn");
        game.Do("click SetPanel/Bg/Day");
        game.Do("click EffBtn");
        // After Quit, the reload must turn on the Li child, the sun's isOperation and Bloom from
        // the save, without any button being pressed.
        game.Do("click Quit");
        BuildTests.Home(Application.persistentDataPath);
        Assert.True(UiManager._Instance.player.transform.Find("Li").gameObject.activeSelf);
        Assert.True(DataManager._Instance.sun.GetComponent<sunMove>().isOperation);
        Assert.True(Camera.main.GetComponent<Bloom>().enabled);
    }

    [Fact]
    public void TheDayButtonRunsTheDayAndNightOnMainButNotOnTheMapsTheCodeNames()
    {
        GamePlayer game = InWorld();
        game.Do("click SetBtn");
        game.Do("click SetPanel/Bg/Day");
        Assert.Equal(1, Arch().DorN);
        Assert.Contains("SetPanel/Bg/Day/Text: " + Tools.StrHin(745), game.Do("show"));
        Quaternion noon = DataManager._Instance.sun.transform.rotation;
        // A second of game time must turn the sun away from its start rotation.
        game.Do("wait 1");
        Assert.NotEqual(noon, DataManager._Instance.sun.transform.rotation);
        Assert.True(UiManager._Instance.player.transform.Find("Li").GetComponent<LiMove>().isOperation);
        // Switching off hides the whole Li object rather than only stopping LiMove.
        game.Do("click SetPanel/Bg/Day");
        Assert.Equal(0, Arch().DorN);
        Assert.False(UiManager._Instance.player.transform.Find("Li").gameObject.activeSelf);

        Tools.MapInto(302);
        game.Do("wait 0.1");
        game.Do("click SetBtn");
        game.Do("click SetPanel/Bg/Day");
        // On map 302 the button is refused with 747, and DorN keeps 0.
        Assert.EndsWith("Text: " + Tools.StrHin(747), Toast(game));
        Assert.Equal(0, Arch().DorN);
    }

    [Fact]
    public void ResetTakesThePlayerToTheMapsConveyPoint()
    {
        GamePlayer game = InWorld();
        // Moved off the spawn so the reset has a distance to undo.
        UiManager._Instance.player.transform.position = new Vector3(10, 2, 10);
        game.Do("click SetBtn");
        game.Do("click ResetBtn");
        Assert.Equal(new Vector3(36, 2, 38), UiManager._Instance.player.transform.position);
        Assert.False(UiManager._Instance.SetPanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void QuitSavesAndQuits()
    {
        GamePlayer game = InWorld();
        bool quit = false;
        System.Action onQuit = () => quit = true;
        // Application.quitting is a static event, so the handler is removed right after Quit,
        // before the asserts.
        Application.quitting += onQuit;
        // 42 is set only in memory; finding it in the file shows that Quit saved.
        Arch().Gold = 42;
        game.Do("click SetBtn");
        game.Do("click Quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.Equal(42, AccountTests.Saved()[0].AcctonData[0].AcctonArchive[0].Gold);
    }

    static GamePlayer Dead()
    {
        GamePlayer game = InWorld();
        // Off the spawn, so each revive test can see the player return to (36, 2, 38).
        UiManager._Instance.player.transform.position = new Vector3(10, 2, 10);
        Arch().Hp = 0;
        Tools.Dieing();
        game.Do("wait 0.1");
        return game;
    }

    [Fact]
    public void DeathOpensTheDiePanelAndTheCrystalRevivePays10AndReentersMain()
    {
        GamePlayer game = Dead();
        Assert.True(UiManager._Instance.DiePanelManager.gameObject.activeSelf);
        Assert.False(UiManager._Instance.MainPanelManager.gameObject.activeSelf);
        game.Do("click GBtn");
        game.Do("wait 0.1");
        // The crystal revive costs 10 of 100 and refills Hp to 100; the 90 is also written to
        // disk.
        Assert.Equal(new[] { 90, 100 }, new[] { Arch().Crystal, Arch().Hp });
        Assert.Equal(90, AccountTests.Saved()[0].AcctonData[0].AcctonArchive[0].Crystal);
        Assert.Equal(new Vector3(36, 2, 38), UiManager._Instance.player.transform.position);
        Assert.False(UiManager._Instance.DiePanelManager.gameObject.activeSelf);
        Assert.True(UiManager._Instance.MainPanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void EnteringAMapWithNoHpLeftOpensTheDiePanelInsteadOfTheHud()
    {
        GamePlayer game = InWorld();
        Arch().Hp = 0;
        // With Hp 0 on entering a map, the die panel is listed first and no MainPanel appears.
        Tools.MapInto(302);
        game.Do("wait 0.1");
        string shown = game.Do("show");
        Assert.StartsWith("DiePanel\n", shown);
        Assert.DoesNotContain("MainPanel", shown);
    }

    [Fact]
    public void TheCrystalReviveWithFewerThan10CrystalsSays696()
    {
        GamePlayer game = Dead();
        // 9 is 1 under the 10 the crystal revive costs, so Hp stays 0 and the die panel stays
        // open.
        Arch().Crystal = 9;
        game.Do("click GBtn");
        Assert.EndsWith("Text: " + Tools.StrHin(696), Toast(game));
        Assert.Equal(new[] { 9, 0 }, new[] { Arch().Crystal, Arch().Hp });
        Assert.True(UiManager._Instance.DiePanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void TheOtherReviveRestoresHpAfterDroppingItemsAndReentersMain()
    {
        GamePlayer game = Dead();
        // An extra bag item gives the drop something to take; the test allows one or none to
        // remain.
        UiManager._Instance.playerdata.AcctonProp.Add(new AcctonProp { Id = 1, Num = 1, Quantity = 1 });
        game.Do("click DiePanel/Bg/Btn");
        game.Do("wait 0.1");
        Assert.Equal(100, Arch().Hp);
        // This revive spends no crystals, unlike GBtn.
        Assert.Equal(100, Arch().Crystal);
        Assert.True(UiManager._Instance.playerdata.AcctonProp.Count <= 1);
        Assert.Equal(100, AccountTests.Saved()[0].AcctonData[0].AcctonArchive[0].Hp);
        Assert.Equal(new Vector3(36, 2, 38), UiManager._Instance.player.transform.position);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }
}
