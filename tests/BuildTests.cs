/*
 * Drives the home map's build mode through GamePlayer text commands and checks results in three
 * places: the scene roots named BuildD, the slot's PlayerArchitecture records and the saved
 * account file. Home enters slot 1 of a new or reloaded game. Build places and confirms one good
 * while build mode is open, and BuildBeside wraps Build between opening and leaving build mode.
 * CraftTests and FarmTests reuse Home, Slot and BuildBeside. Most tests first give wood (item 202)
 * with Tools.PlayerGatherTWO, because Confirm takes wood: the Storage Box costs 2 of 10, leaving
 * 8.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests
{
    // A new game (or the game saved in `data`) entered on the first slot: the home map with the main panel.
    public static GamePlayer Home(string data = null)
    {
        // Passing the save folder, as the tests do with Application.persistentDataPath, starts
        // from what earlier steps wrote there, so state can be checked after a quit.
        GamePlayer game = data == null ? StartTests.NewGame() : GamePlayer.Start(data);
        game.Do("click EnterBtn");
        game.Do("click ArchiveItem(Clone)#1");
        game.Do("click StarGameBtn");
        return game;
    }

    /// <summary>
    /// The live slot data; tests edit it directly, for example marking book 2 learned with state =
    /// 2, and read records back from it.
    /// </summary>
    public static Data Slot { get { return UiManager._Instance.playerdata; } }

    /// <summary>
    /// Reads the whole file on each use, so asserts on it see only what reached disk, not the
    /// in-memory slot.
    /// </summary>
    public static string Saved { get { return File.ReadAllText(Path.Combine(Application.persistentDataPath, "Accout.txt")); } }

    // In build mode: drags good number `good` (0: the only one) of kind button `kind` to (x, z) and presses Confirm.
    static void Build(GamePlayer game, int kind, int good, int x, int z)
    {
        // Kind buttons and goods are picked by clone index: good 2 of kind 1 at (38, 42) becomes
        // the command drag GoodsItem(Clone)#2 38 42.
        game.Do("click BtnItem(Clone)#" + kind);
        game.Do("drag GoodsItem(Clone)" + (good > 0 ? "#" + good : "") + " " + x + " " + z);
        game.Do("wait 0.5");
        // BodyBtnItem #1 is Confirm; in the tests below #2 deletes and #3 sets the record's Roty
        // to 90.
        game.Do("click BodyBtnItem(Clone)#1");
        game.Do("wait 0.5");
    }

    // Builds good `good` of kind `kind` beside the player (at (37, 38)) and leaves build mode: the player then faces it.
    internal static void BuildBeside(GamePlayer game, int kind, int good)
    {
        game.Do("click BuildBtn");
        Build(game, kind, good, 37, 38);
        game.Do("click BackBtn");
        game.Do("wait 0.5");
    }

    /// <summary>
    /// Counts buildings in the scene by the root name BuildD, apart from the slot's records.
    /// </summary>
    static int Buildings { get { return EngineLoop.Roots.Count(o => o.name == "BuildD"); } }

    static Architecture Record(int x, int z)
    {
        // Null when no record sits at exactly (x, z).
        return Slot.PlayerArchitecture.FirstOrDefault(a => a.x == x && a.z == z);
    }

    [Fact]
    public void ABuildingDroppedFromTheCatalogueIsPaidRecordedAndSavedOnConfirmAndBackLeavesBuildMode()
    {
        GamePlayer game = Home();
        Tools.PlayerGatherTWO(202, 10);
        game.Do("click BuildBtn");
        // Dragging alone opens the Confirm row and takes no wood yet; the 2 wood are only taken on
        // Confirm.
        game.Do("drag GoodsItem(Clone)#1 38 38");
        string shown = game.Do("show");
        Assert.Contains("Build/BuildName: Storage Box", shown);
        Assert.Contains("BuildProp(Clone)/Text: Wood:2/2", shown);
        Assert.Contains("BodyBtnItem(Clone)#1/Name: Confirm", shown);
        Assert.Equal(1, UiManager._Instance.AtPresentObj.GetComponent<ObjectControlManager>().BuilInt);
        game.Do("wait 0.5");
        game.Do("click BodyBtnItem(Clone)#1");
        Assert.Equal(8, Tools.PropNum(202));
        Assert.Equal(6001, Record(38, 38).ID);
        Assert.Contains("\"ID\":6001,\"x\":38.0,\"y\":2.0,\"z\":38.0", Saved);
        // The first Storage Box used one of its quota, so one is left.
        Assert.Contains("BuildNum: Can still build: 1", game.Do("show"));
        game.Do("click BackBtn");
        game.Do("wait 0.5");
        Assert.False(UiManager._Instance.isBuild);
        Assert.False(UiManager._Instance.BuildPanelManager.gameObject.activeSelf);
        Assert.Contains("MainPanel/Bg/BuildBtn", game.Do("show"));
    }

    [Fact]
    public void AKindButtonListsItsGoodsWhoseBookIsLearnedOrThatNeedNone()
    {
        GamePlayer game = Home();
        game.Do("click BuildBtn");
        string shown = game.Do("show");
        Assert.Contains("Name: Storage Box", shown);
        Assert.Contains("Name: Post Box", shown);
        Assert.DoesNotContain("Name: Workshop", shown);
        // Learning book 2 adds the Workshop on the next kind click, without reopening build mode.
        Slot.AcctonBook.First(b => b.Id == 2).state = 2;
        game.Do("click BtnItem(Clone)#1");
        Assert.Contains("Name: Workshop", game.Do("show"));
        // Kind 2 lists only the Field: the goods list is replaced per kind, not added to.
        game.Do("click BtnItem(Clone)#2");
        shown = game.Do("show");
        Assert.Contains("GoodsItem(Clone)/Name: Field", shown);
        Assert.DoesNotContain("Storage Box", shown);
    }

    [Fact]
    public void ConfirmWithoutTheMaterialsShows524AndRecordsNothing()
    {
        GamePlayer game = Home();
        // One wood is 1 short of the 2 the Storage Box needs; the refused Confirm leaves that 1
        // untouched.
        Tools.PlayerGatherTWO(202, 1);
        game.Do("click BuildBtn");
        Build(game, 1, 1, 38, 38);
        Assert.Contains(Tools.StrHin(524), game.Do("show"));
        Assert.Empty(Slot.PlayerArchitecture);
        Assert.Equal(1, Tools.PropNum(202));
    }

    [Fact]
    public void ConfirmOnGroundTakenByTheTreeShows735AndRecordsNothing()
    {
        GamePlayer game = Home();
        Tools.PlayerGatherTWO(202, 10);
        game.Do("click BuildBtn");
        // (33, 36) is ground held by the tree; the refusal comes before payment, so the wood stays
        // at 10.
        Build(game, 1, 1, 33, 36);
        Assert.Contains(Tools.StrHin(735), game.Do("show"));
        Assert.Empty(Slot.PlayerArchitecture);
        Assert.Equal(10, Tools.PropNum(202));
    }

    [Fact]
    public void AGoodPastItsOwnQuotaOrItsTypesQuotaIsNotPlaced()
    {
        GamePlayer game = Home();
        Tools.PlayerGatherTWO(202, 10);
        Slot.AcctonBook.First(b => b.Id == 2).state = 2;
        game.Do("click BuildBtn");
        // Goods 2 and 3 of kind 1 are each placed once, after which both report a quota of 0.
        Build(game, 1, 2, 38, 42);
        Build(game, 1, 3, 41, 42);
        // Dragging past the quota places nothing: the count stays at 2 and no object is left
        // selected.
        game.Do("drag GoodsItem(Clone)#2 38 45");
        Assert.Contains("BuildNum: Can still build: 0", game.Do("show"));
        game.Do("drag GoodsItem(Clone)#3 41 45");
        Assert.Contains("BuildNum: Can still build: 0", game.Do("show"));
        Assert.Equal(2, Buildings);
        Assert.Null(UiManager._Instance.AtPresentObj);
    }

    [Fact]
    public void DeleteTakesAwayAnUnconfirmedBuildingOrAPlacedOneWithItsRecordAndQuota()
    {
        GamePlayer game = Home();
        Tools.PlayerGatherTWO(202, 10);
        game.Do("click BuildBtn");
        game.Do("drag GoodsItem(Clone)#1 38 38");
        game.Do("wait 0.5");
        // Delete before Confirm removes the dragged building; nothing was paid yet.
        game.Do("click BodyBtnItem(Clone)#2");
        Assert.Equal(0, Buildings);
        Build(game, 1, 1, 38, 42);
        // Tapping a placed building brings back its button row for delete, turn or move.
        game.Do("tap BuildD/Build");
        game.Do("wait 0.5");
        game.Do("click BodyBtnItem(Clone)#2");
        Assert.Equal(0, Buildings);
        Assert.Empty(Slot.PlayerArchitecture);
        // Deleting gives back the quota (storage number 1 returns to 0), but the 2 wood paid stay
        // spent, leaving 8.
        Assert.Equal(0, Slot.PlayerStorageNumber.First(s => s.Id == 1).Number);
        Assert.Equal(8, Tools.PropNum(202));
    }

    [Fact]
    public void APlacedBuildingTappedIsTurnedAndDraggedOnTheGridAndConfirmSavesItsNewPlace()
    {
        GamePlayer game = Home();
        Tools.PlayerGatherTWO(202, 10);
        game.Do("click BuildBtn");
        Build(game, 1, 1, 38, 38);
        game.Do("tap BuildD/Build");
        game.Do("wait 0.5");
        // The turn is written to the record at once, before any Confirm.
        game.Do("click BodyBtnItem(Clone)#3");
        Assert.Equal(90, Record(38, 38).Roty, 2);
        // The drop keeps the height of 2 from the first placement.
        game.Do("drag BuildD/Build 35 41");
        Assert.Equal(new Vector3(35, 2, 41), EngineLoop.Roots.First(o => o.name == "BuildD").transform.position);
        game.Do("click BodyBtnItem(Clone)#1");
        // Confirm rewrites the record with the new x and z, both in memory and in the file.
        Assert.NotNull(Record(35, 41));
        Assert.Contains("\"x\":35.0,\"y\":2.0,\"z\":41.0", Saved);
    }

    [Fact]
    public void EnteringTheHomeMapMakesEveryBuildingAgainAtItsPlaceAndTurn()
    {
        GamePlayer game = Home();
        Tools.PlayerGatherTWO(202, 10);
        game.Do("click BuildBtn");
        Build(game, 1, 1, 38, 38);
        game.Do("tap BuildD/Build");
        game.Do("wait 0.5");
        game.Do("click BodyBtnItem(Clone)#3");
        // Single fails on zero or two BuildD roots, so the reload must rebuild the building
        // exactly once.
        game = Home(Application.persistentDataPath);
        GameObject building = EngineLoop.Roots.Single(o => o.name == "BuildD");
        Assert.Equal(new Vector3(38, 2, 38), building.transform.position);
        Assert.Equal(90, building.transform.eulerAngles.y, 2);
        Assert.Equal(6001, building.transform.Find("Build").GetComponent<ObjectControlManager>().Id);
        Assert.Contains("BuildD [BuildD] at (38.00, 2.00, 38.00)", game.Do("look"));
    }

    [Fact]
    public void ARebuiltWorkshopKeepsTheJobItWasMakingWhenTheGameWasSaved()
    {
        GamePlayer game = Home();
        Tools.PlayerGatherTWO(202, 10);
        Slot.AcctonBook.First(b => b.Id == 2).state = 2;
        BuildBeside(game, 1, 2);
        game.Do("click Tool");
        game.Do("click Grid(Clone)#2/MakeItem(Clone)");
        game.Do("click ProductionBtn");
        game.Do("click BackBtn");
        game.Do("click SetBtn");
        // Quit saves the running job, and Home then starts from that save.
        game.Do("click Quit");
        game = Home(Application.persistentDataPath);
        game.Do("wait 0.1");
        // Opt is 7, the same value CraftTests checks right after building the Workshop.
        Assert.Equal(7, UiManager._Instance.MainPanelManager.MainPanelctrl.Opt);
        game.Do("click Tool");
        Assert.Contains("MakePanel/Bg/NameText: Plank × 1", game.Do("show"));
        Assert.Equal(1, Slot.PlayerArchitecture.Single().isManufacture);
    }

    // A cover's model parts are prefab content: the test builds one part, as the cover prefab would hold it.
    [Fact]
    public void ACoversPartsHideWhileThePlayerStandsUnderThem()
    {
        GamePlayer game = Home();
        GameObject roof = new GameObject("Roof");
        GameObject part = new GameObject("Part");
        part.transform.SetParent(roof.transform);
        MeshRenderer mesh = part.AddComponent<MeshRenderer>();
        roof.transform.position = UiManager._Instance.player.transform.position + new Vector3(0, 3, 0);
        // The roof hangs 3 above the player when Conceal is given it with 4 and 120; after a short
        // wait the part is hidden.
        Tools.Conceal(roof, 4, 120);
        game.Do("wait 0.1");
        Assert.False(mesh.enabled);
        // A step of 3 along x takes the player out from under the roof, and the part shows again.
        UiManager._Instance.player.transform.position += new Vector3(3, 0, 0);
        game.Do("wait 0.1");
        Assert.True(mesh.enabled);
    }
}
