/*
 * Exercises the home map of a new game through the player's interactions. These are walking,
 * targeting, gathering, hunting, fishing, quests, sleep, travel, trade, lessons, enchanting,
 * prayer, friends, the inn, pens, the capsule machine and hired family. Tests place the player
 * with Beside and act with clicks and animation events addressed to an object by name. They read
 * results from the archive, the bag, the target fields or the last toast. Archive, Player and Hud
 * re-read UiManager on every use, so they follow the current game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The world. Each test starts a new game in "Main" (the player at (36, 2, 38)); the camera's yaw of 225 makes
// `joy 0 1` walk towards -x and -z.
public class WorldTests
{
    public static Archive Archive { get { return UiManager._Instance.playerdata.AcctonArchive[0]; } }
    public static PlayerMoveAi Player { get { return UiManager._Instance.player.GetComponent<PlayerMoveAi>(); } }
    public static MainPanelCtrl Hud { get { return UiManager._Instance.MainPanelManager.MainPanelctrl; } }

    public static GameObject Spawned(string name)
    {
        // Returns null once the object has been removed, which the tests use to prove removal.
        return EngineLoop.Roots.FirstOrDefault(o => o.name == name + "(Clone)");
    }

    // Puts the player beside a world object (dx, dz away) and lets one physics step run its trigger.
    public static GameObject Beside(GamePlayer game, string name, float dx = 1, float dz = 1)
    {
        GameObject target = Spawned(name);
        // Only x and z are offset, so the player keeps the target's height.
        UiManager._Instance.player.transform.position = target.transform.position + new Vector3(dx, 0, dz);
        game.Do("wait 0.02");
        return target;
    }

    // The last line of `show`: the newest toast.
    public static string Toast(GamePlayer game)
    {
        // Trailing newlines are dropped before the split, so the last element is a real line. The
        // split is at the first ": ", so a toast that contains ": " stays whole.
        string last = game.Do("show").TrimEnd('\n').Split('\n').Last();
        return last.Substring(last.IndexOf(": ") + 2);
    }

    [Fact]
    public void TheJoystickWalksThePlayerAndTheCameraAndLettingGoStopsIt()
    {
        GamePlayer game = CharacterTests.InWorld();
        Vector3 camera = Camera.main.transform.position;
        Animator body = UiManager._Instance.player.transform.Find("Body").GetComponent<Animator>();
        game.Do("joy 0 1");
        game.Do("wait 0.5");
        // Half a second of walking covers 1.9 to 2.3 units, about 4 per second. Both x and z fall,
        // as the yaw of 225 gives.
        Vector3 walked = UiManager._Instance.player.transform.position - new Vector3(36, 2, 38);
        Assert.InRange(walked.magnitude, 1.9f, 2.3f);
        Assert.True(walked.x < 0 && walked.z < 0);
        Assert.Equal(225, UiManager._Instance.player.transform.eulerAngles.y, 1);
        Assert.Equal(Player.speed, body.GetFloat("Speed"));
        // The camera moves by the same displacement as the player.
        Assert.Equal(camera + walked, Camera.main.transform.position);
        game.Do("joy 0 0");
        Vector3 stopped = UiManager._Instance.player.transform.position;
        game.Do("wait 0.5");
        Assert.Equal(stopped, UiManager._Instance.player.transform.position);
        Assert.Equal(0, body.GetFloat("Speed"));
        Assert.False(Hud.isMove);
        // Thirty more seconds let the game save. The stopped x is written with the invariant
        // culture, so a locale with a decimal comma still matches.
        game.Do("wait 30");
        string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Accout.txt"));
        Assert.Contains("\"PlaceX\":" + stopped.x.ToString(System.Globalization.CultureInfo.InvariantCulture), saved);
    }

    [Fact]
    public void ComingNearATreeTargetsItWithItsNameAndWalkingAwayClearsIt()
    {
        GamePlayer game = CharacterTests.InWorld();
        // 0.55 seconds of walking reaches the tree. Player.go then holds it, Opt is 2 and GoId is
        // 3001.
        game.Do("joy 0 1");
        game.Do("wait 0.55");
        game.Do("joy 0 0");
        GameObject tree = Spawned("Tree");
        Assert.Same(tree, Player.go);
        Assert.Equal(2, Hud.Opt);
        Assert.Equal(3001, Player.GoId);
        // The tree's labels are joined one per line in the same "path: text" form as show, so its
        // name label can be matched.
        Assert.Contains("Tree(Clone)/ND/NBack/NameShow: " + Tools.StrHin(33001), string.Join("\n", tree.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => GamePlayer.PathOf(t.transform) + ": " + t.text)));
        // Walking back for half a second leaves the tree's range and clears go and Opt.
        game.Do("joy 0 -1");
        game.Do("wait 0.5");
        game.Do("joy 0 0");
        Assert.Null(Player.go);
        Assert.Equal(0, Hud.Opt);
    }

    [Fact]
    public void ABedNearbyTurnsTheToolIntoItsIcon()
    {
        GamePlayer game = CharacterTests.InWorld();
        // By the bed, Opt becomes 5 and the tool sprite 104, the same icon the main panel test
        // reaches by walking.
        Beside(game, "Bed");
        Assert.Equal(5, Hud.Opt);
        Assert.Equal("104", UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite.name);
    }

    [Fact]
    public void ChoppingTheTreeShowsTheReadBarAndEachWorkEventHarvestsUntilItIsGone()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Tree");
        // The click starts Work_Pick and marks the player busy. After one second the read bar is
        // about half full.
        game.Do("click Tool");
        Assert.True(Player.isBusy);
        Assert.Equal(Switch.Work_Pick, Player.switcher);
        game.Do("wait 1");
        Assert.InRange(UiManager._Instance.ReadPanelManager.ReadPanelview.Slider.value, 0.4f, 0.6f);
        // Each Body Work event is one chop costing 5 PlayerPower: 100 to 95, then 85 after the
        // third. The first chop also clears isBusy. Wood arrives only on the third: three 202,
        // Gold 105, Exp 10 and GuideId 2.
        game.Do("event Body Work");
        Assert.False(Player.isBusy);
        Assert.Equal(95, Archive.PlayerPower);
        game.Do("event Body Work");
        Assert.Equal(0, Tools.NowPropNum(202));
        game.Do("event Body Work");
        Assert.Equal(85, Archive.PlayerPower);
        Assert.Equal(3, Tools.NowPropNum(202));
        Assert.Equal(105, Archive.Gold);
        Assert.Equal(10, Archive.Exp);
        Assert.Equal(2, Archive.GuideId);
        // A short wait lets the tree be removed, and the target is cleared with it.
        game.Do("wait 0.1");
        Assert.Null(Spawned("Tree"));
        Assert.Null(Player.go);
    }

    [Fact]
    public void GatheringIsRefusedWithTheTextOfEachMissingNeed()
    {
        GamePlayer game = CharacterTests.InWorld();
        // From 1.8 units on x and z the click is refused with 514. The later needs are tested from
        // the default offset of 1.
        BotanyInteraction tree = Beside(game, "Tree", 1.8f, 1.8f).GetComponent<BotanyInteraction>();
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(514), Toast(game));
        Beside(game, "Tree");
        // TalentLv 2 gives the talent text 61001 followed by 515. After it is reset, a need of one
        // 202 gives 511.
        tree.TalentLv = 2;
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(61001) + Tools.StrHin(515), Toast(game));
        tree.TalentLv = 1;
        tree.PropId = 202;
        tree.PropQTY = 1;
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(511), Toast(game));
        // The missing prop stays in place, so 513 shows while the prop is still missing. 516 then
        // shows while both are unmet. TimesNumber is therefore checked before energy, and energy
        // before the prop.
        Archive.PlayerPower = 2;
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(513), Toast(game));
        tree.TimesNumber = 0;
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(516), Toast(game));
        Assert.False(Player.isBusy);
    }

    [Fact]
    public void ABoarHitFightsBackAndKilledDropsExpAndMeatAndCanThenBeGathered()
    {
        GamePlayer game = CharacterTests.InWorld();
        PreyMoveAi boar = Beside(game, "Boar").GetComponent<PreyMoveAi>();
        // The boar is Opt 1. The attack makes the player busy at once and costs 1 PlayerPower.
        Assert.Equal(1, Hud.Opt);
        game.Do("click Tool");
        Assert.True(Player.isBusy);
        Assert.Equal(99, Archive.PlayerPower);
        // A Hit event and then OutBusy leave the boar at Hp 10 and free the player.
        game.Do("event Body Hit");
        game.Do("event Body OutBusy");
        Assert.Equal(10, boar.Hp);
        Assert.False(Player.isBusy);
        game.Do("wait 0.2");
        // Within 0.2 seconds the boar faces the player, to within a degree.
        Assert.InRange(Vector3.Angle(boar.transform.forward, UiManager._Instance.player.transform.position - boar.transform.position), 0f, 1f);
        // The boar's SubtractHp event takes the player's Hp to 70.
        game.Do("event Boar(Clone) SubtractHp");
        Assert.Equal(70, Archive.Hp);
        // A second hit kills it. Form becomes 1, Exp 20, and one prop 206 is dropped into the bag.
        game.Do("click Tool");
        game.Do("event Body Hit");
        game.Do("event Body OutBusy");
        game.Do("wait 0.1");
        Assert.Equal(1, boar.Form);
        Assert.Equal(20, Archive.Exp);
        Assert.Equal(1, Tools.NowPropNum(206));
        // Stepping out to 5, 5 and back makes the trigger fire again. The dead boar is now
        // targeted as a gatherable with Opt 2.
        Beside(game, "Boar", 5, 5);
        Beside(game, "Boar");
        Assert.Equal(2, Hud.Opt);
        game.Do("click Tool");
        // Gathering gives a second 206 and 5 more Exp, and clears the target.
        game.Do("event Body Work");
        Assert.Equal(2, Tools.NowPropNum(206));
        Assert.Equal(25, Archive.Exp);
        Assert.Null(Player.go);
    }

    [Fact]
    public void ARabbitHitRunsAwayFromThePlayer()
    {
        GamePlayer game = CharacterTests.InWorld();
        GameObject rabbit = Beside(game, "Rabbit");
        float near = Vector3.Distance(rabbit.transform.position, UiManager._Instance.player.transform.position);
        game.Do("click Tool");
        // One hit leaves the rabbit at Hp 20. Within half a second it is more than a unit further
        // away than at the start.
        game.Do("event Body Hit");
        game.Do("wait 0.5");
        Assert.Equal(20, rabbit.GetComponent<PreyMoveAi>().Hp);
        Assert.True(Vector3.Distance(rabbit.transform.position, UiManager._Instance.player.transform.position) > near + 1);
    }

    [Fact]
    public void BittenToNoHpThePlayerDiesAndTheDeathPanelOpens()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Boar");
        game.Do("click Tool");
        game.Do("event Body Hit");
        // The boar test shows the bite costs 30 (100 to 70). With Hp set to 30, the bite ends at
        // exactly 0, opening the die panel and hiding the main panel.
        Archive.Hp = 30;
        game.Do("event Boar(Clone) SubtractHp");
        Assert.Equal(0, Archive.Hp);
        Assert.True(UiManager._Instance.DiePanelManager.gameObject.activeSelf);
        Assert.False(UiManager._Instance.MainPanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void AnAttackNeedsEnergyAndTheWeaponsAmmo()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Boar");
        // With PlayerPower 0 the attack is refused with 513 before any weapon need is looked at.
        Archive.PlayerPower = 0;
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(513), Toast(game));
        Archive.PlayerPower = 10;
        // Weapon 3 is given in state 2, and its data is changed to need one 206 per attack.
        // Without it, the toast is 511, " : " and 50206, and the player stays free.
        Archive.Weapon = 3;
        UiManager._Instance.playerdata.AcctonWeapon.Add(new AcctonWeapon { Id = 3, State = 2 });
        DataManager._Instance.weapon.First(w => w.Id == 3).PropId = 206;
        DataManager._Instance.weapon.First(w => w.Id == 3).PropNum = 1;
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(511) + " : " + Tools.StrHin(50206), Toast(game));
        Assert.False(Player.isBusy);
        // With one 206 held, the attack starts and uses it up.
        Tools.PlayerGatherTWO(206, 1);
        game.Do("click Tool");
        Assert.True(Player.isBusy);
        Assert.Equal(0, Tools.NowPropNum(206));
    }

    [Fact]
    public void AWolfHitChasesThePlayerBitesAndKilledGivesItsExpAndGoes()
    {
        GamePlayer game = CharacterTests.InWorld();
        // The wolf is spawned beside the player. One step later it is targeted as Opt 1.
        GameObject wolf = Tools.GenerateTWO(100, 2101, UiManager._Instance.player.transform.position + new Vector3(1, 0, 1), 0, 0, 0);
        game.Do("wait 0.02");
        Assert.Equal(1, Hud.Opt);
        game.Do("click Tool");
        game.Do("event Body Hit");
        EnemyMoveAi enemy = wolf.GetComponent<EnemyMoveAi>();
        // One hit leaves it at Hp 40 with isAtt set.
        Assert.Equal(40, enemy.Hp);
        Assert.True(enemy.isAtt);
        // The player steps 3 units away on x. After the wolf's OutBusy event and one second, the
        // wolf is back within 2.5.
        UiManager._Instance.player.transform.position += new Vector3(-3, 0, 0);
        game.Do("event Wolf(Clone) OutBusy");
        game.Do("wait 1");
        Assert.True(Vector3.Distance(wolf.transform.position, UiManager._Instance.player.transform.position) < 2.5f);
        // Its bite takes 10 from the player's Hp.
        game.Do("event Wolf(Clone) SubtractHp");
        Assert.Equal(90, Archive.Hp);
        // Hp 0, set directly, is acted on within 0.1 seconds: Exp becomes 20 and the tag becomes
        // Untagged. Twenty seconds later the wolf is removed.
        enemy.Hp = 0;
        game.Do("wait 0.1");
        Assert.Equal(20, Archive.Exp);
        Assert.Equal("Untagged", wolf.tag);
        game.Do("wait 20");
        Assert.Null(Spawned("Wolf"));
    }

    [Fact]
    public void AtTheFishingSpotACastThenAPullWhenItBitesCatchesTheSpotsFish()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Pond");
        // The pond is Opt 11, and casting costs 2 PlayerPower.
        Assert.Equal(11, Hud.Opt);
        game.Do("click Tool");
        Assert.Equal(98, Archive.PlayerPower);
        game.Do("event Body FishThrow");
        // Number and DownCount are both set to 3 so the test controls when the bite comes. After
        // 3.5 seconds the toast is 517.
        Player.Number = Player.DownCount = 3;
        game.Do("wait 3.5");
        Assert.Equal(Tools.StrHin(517), Toast(game));
        // Pulling then catches one or two prop 207, and FishOver resets fish to 0.
        game.Do("click Tool");
        Assert.InRange(Tools.NowPropNum(207), 1, 2);
        game.Do("event Body FishOver");
        Assert.Equal(0, Hud.fish);
    }

    [Fact]
    public void APullBeforeTheBiteCatchesNothing()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Pond");
        game.Do("click Tool");
        game.Do("event Body FishThrow");
        game.Do("wait 1");
        // Pulling one second after the cast, before the bite, adds no 207.
        game.Do("click Tool");
        Assert.Equal(0, Tools.NowPropNum(207));
    }

    [Fact]
    public void TheVillagersQuestIsTakenHandedInWithItsWoodAndPaysGoldAndExp()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Villager");
        // The villager is Opt 3. Tool opens the task with text 65201, and accepting it toasts 618.
        Assert.Equal(3, Hud.Opt);
        game.Do("click Tool");
        Assert.Contains("TaskPanel/Bg/ShowTips: " + Tools.StrHin(65201), game.Do("show"));
        game.Do("click TaskPanel/Bg/OBtn");
        Assert.Equal(Tools.StrHin(618), Toast(game));
        // The diary then lists text 65101.
        game.Do("click Diary");
        Assert.Contains(": " + Tools.StrHin(65101), game.Do("show"));
        game.Do("click DiaryPanel/Bg/BackBtn");
        // Handing in without wood toasts 617. With three 202 it takes all three and pays 10 Gold
        // and 20 Exp. The task goes to state 3 and the button text becomes 629.
        game.Do("click Tool");
        game.Do("click TaskPanel/Bg/OBtn");
        Assert.Equal(Tools.StrHin(617), Toast(game));
        Tools.PlayerGatherTWO(202, 3);
        game.Do("click TaskPanel/Bg/OBtn");
        Assert.Equal(0, Tools.NowPropNum(202));
        Assert.Equal(110, Archive.Gold);
        Assert.Equal(20, Archive.Exp);
        Assert.Equal(3, UiManager._Instance.playerdata.PlayrTask.Single().State);
        Assert.Contains("TaskPanel/Bg/OBtn/Text: " + Tools.StrHin(629), game.Do("show"));
    }

    [Fact]
    public void PastTheGuideTheTrackerFollowsTheTakenQuest()
    {
        GamePlayer game = CharacterTests.InWorld();
        // With GuideId 99, taking the quest sets the main panel's Diary title to text 65001.
        Archive.GuideId = 99;
        Beside(game, "Villager");
        game.Do("click Tool");
        game.Do("click TaskPanel/Bg/OBtn");
        Assert.Contains("MainPanel/Bg/Diary/Title: " + Tools.StrHin(65001), game.Do("show"));
    }

    [Fact]
    public void FishingNeedsEnergyAndTheSpotsBait()
    {
        GamePlayer game = CharacterTests.InWorld();
        BotanyInteraction pond = Beside(game, "Pond").GetComponent<BotanyInteraction>();
        // 1 PlayerPower is refused with 513. With 10 power and bait set to one 206, the toast is
        // 511, a space and 50206. The attack uses " : " as its separator instead, and the player
        // stays free.
        Archive.PlayerPower = 1;
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(513), Toast(game));
        Archive.PlayerPower = 10;
        pond.PropId = 206;
        pond.PropQTY = 1;
        game.Do("click Tool");
        Assert.Equal(Tools.StrHin(511) + " " + Tools.StrHin(50206), Toast(game));
        Assert.False(Player.isBusy);
    }

    [Fact]
    public void SleepingInTheBedHidesThePlayerRefillsEnergyAndWakesAtFull()
    {
        GamePlayer game = CharacterTests.InWorld();
        Archive.PlayerPower = 90;
        GameObject bed = Beside(game, "Bed");
        // Sleeping hides the Body, shows the bed's Sleep child and hides the main panel.
        game.Do("click Tool");
        game.Do("click SleepPanel/SleepBtn");
        Assert.False(UiManager._Instance.player.transform.Find("Body").gameObject.activeSelf);
        Assert.True(bed.transform.Find("Sleep").gameObject.activeSelf);
        Assert.False(UiManager._Instance.MainPanelManager.gameObject.activeSelf);
        // CmBtn sets dreamType 1. From 90 PlayerPower, the bed reaches 94 after 2.5 seconds and
        // 100 after 3 more.
        game.Do("click SleepPanel/Tips/CmBtn");
        Assert.Equal(1, UiManager._Instance.dreamType);
        game.Do("wait 2.5");
        Assert.Equal(94, Archive.PlayerPower);
        game.Do("wait 3");
        Assert.Equal(100, Archive.PlayerPower);
        // SleepBtn again wakes the player with toast 563. The Body returns, Sleep is hidden and
        // the player is free.
        game.Do("click SleepPanel/SleepBtn");
        Assert.Equal(Tools.StrHin(563), Toast(game));
        Assert.True(UiManager._Instance.player.transform.Find("Body").gameObject.activeSelf);
        Assert.False(bed.transform.Find("Sleep").gameObject.activeSelf);
        Assert.False(Player.isBusy);
    }

    [Fact]
    public void TheForestPathTakesThePlayerToTheForestsEntryPoint()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "ForestPath");
        // The path is Opt 6. Within 0.1 seconds Map101 is loaded with MapId 302 and the player at
        // (20, 2, 20), and the save records Map101 as PlayerSence.
        Assert.Equal(6, Hud.Opt);
        game.Do("click Tool");
        game.Do("wait 0.1");
        Assert.Equal("Map101", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(302, UiManager._Instance.playerdata.MapId);
        Assert.Equal(new Vector3(20, 2, 20), UiManager._Instance.player.transform.position);
        Assert.Contains("\"PlayerSence\":\"Map101\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Accout.txt")));
    }

    [Fact]
    public void AMapChangeTriggerLoadsTheMapItIsNamedAfter()
    {
        GamePlayer game = CharacterTests.InWorld();
        // The trigger is a bare object tagged TZ and named after the scene, one unit away on x. It
        // lands at the same (20, 2, 20) as the path.
        GameObject trigger = new GameObject("Map101");
        trigger.tag = "TZ";
        trigger.AddComponent<BoxCollider>();
        trigger.transform.position = UiManager._Instance.player.transform.position + new Vector3(1, 0, 0);
        game.Do("wait 0.1");
        Assert.Equal("Map101", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(20, 2, 20), UiManager._Instance.player.transform.position);
    }

    [Fact]
    public void TheTeleporterListsTheMatricesAndARebuiltOneTakesThePlayerThereForEnergy()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Teleporter");
        Assert.Equal(13, Hud.Opt);
        game.Do("click Tool");
        // The matrices come in ID order 1, 0, and the second is labelled 20302.
        MatrixItem[] items = UiManager._Instance.MatrixPanelManager.MatrixPanelview.Content.GetComponentsInChildren<MatrixItem>();
        Assert.Equal(new[] { 1, 0 }, items.Select(i => i.ID));
        Assert.Contains("MatrixItem(Clone)#2/Text: " + Tools.StrHin(20302), game.Do("show"));
        // With completed record 2's Npcid at 5003, the second matrix takes 10 PlayerPower and
        // moves the player to Map101 at (22, 2, 24).
        UiManager._Instance.playerdata.completed.Single(c => c.Id == 2).Npcid = 5003;
        game.Do("click Tool");
        game.Do("click MatrixItem(Clone)#2");
        game.Do("wait 0.1");
        Assert.Equal(90, Archive.PlayerPower);
        Assert.Equal("Map101", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(22, 2, 24), UiManager._Instance.player.transform.position);
    }

    [Fact]
    public void ATeleportNeedsItsEnergy()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Teleporter");
        // With 4 PlayerPower, matrix 1 is refused with 513 and the scene stays Main.
        Archive.PlayerPower = 4;
        game.Do("click Tool");
        game.Do("click MatrixItem(Clone)#1");
        Assert.Equal(Tools.StrHin(513), Toast(game));
        Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheMetroRidesToTheForestStationForItsFare()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "MetroStation");
        // The station is Opt 22. Its one destination is labelled 20302 with a fare of 10. Riding
        // leaves 90 Gold, arrives in Map101 at (30, 2, 32), and ends with onMet 0 and the main
        // panel shown.
        Assert.Equal(22, Hud.Opt);
        game.Do("click Tool");
        string shown = game.Do("show");
        Assert.Contains("MetroD(Clone)/Name: " + Tools.StrHin(20302), shown);
        Assert.Contains("MetroD(Clone)/Gold: 10", shown);
        game.Do("click MetroD(Clone)");
        Assert.Equal(90, Archive.Gold);
        game.Do("wait 0.1");
        Assert.Equal("Map101", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(30, 2, 32), UiManager._Instance.player.transform.position);
        Assert.Equal(0, Archive.onMet);
        Assert.True(UiManager._Instance.MainPanelManager.gameObject.activeSelf);
    }

    [Fact]
    public void TheMetroRefusesWithoutTheFareOrToAStationNotRebuilt()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "MetroStation");
        // 5 Gold is below the fare of 10, giving 536. With 50 Gold but completed record 5's Npcid
        // at 0, the toast is 744 and no gold is taken.
        Archive.Gold = 5;
        game.Do("click Tool");
        game.Do("click MetroD(Clone)");
        Assert.Equal(Tools.StrHin(536), Toast(game));
        Archive.Gold = 50;
        UiManager._Instance.playerdata.completed.Single(c => c.Id == 5).Npcid = 0;
        game.Do("click MetroD(Clone)");
        Assert.Equal(Tools.StrHin(744), Toast(game));
        Assert.Equal(50, Archive.Gold);
    }

    [Fact]
    public void ThePedlarListsHisGoodsAndSellsOneForGold()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Pedlar");
        // The pedlar is Opt 10. One buy of item 1 at 15 leaves 85 Gold and two 206. At 5 Gold the
        // buy is refused with 536 and the count stays.
        Assert.Equal(10, Hud.Opt);
        game.Do("click Tool");
        string shown = game.Do("show");
        Assert.Contains("PedlarItem(Clone)#1/Name: " + Tools.StrHin(50206), shown);
        Assert.Contains("PedlarItem(Clone)#1/Price: 15" + Tools.StrHin(106), shown);
        Assert.Contains("PedlarItem(Clone)#2/Qty: 1", shown);
        game.Do("click PedlarItem(Clone)#1");
        Assert.Equal(85, Archive.Gold);
        Assert.Equal(2, Tools.NowPropNum(206));
        Archive.Gold = 5;
        game.Do("click PedlarItem(Clone)#1");
        Assert.Equal(Tools.StrHin(536), Toast(game));
        Assert.Equal(2, Tools.NowPropNum(206));
    }

    [Fact]
    public void ACrystalPedlarTakesCrystalsAndRefusesWhenShort()
    {
        GamePlayer game = CharacterTests.InWorld();
        // Type 2 on the first pedlar row prices in crystals. Item 2 takes 8 of 100 crystals and no
        // gold, and one 207. With 3 crystals it is refused with 696.
        DataManager._Instance.pedlar[0].Type = 2;
        Beside(game, "Pedlar");
        game.Do("click Tool");
        game.Do("click PedlarItem(Clone)#2");
        Assert.Equal(92, Archive.Crystal);
        Assert.Equal(100, Archive.Gold);
        Archive.Crystal = 3;
        game.Do("click PedlarItem(Clone)#2");
        Assert.Equal(Tools.StrHin(696), Toast(game));
        Assert.Equal(1, Tools.NowPropNum(207));
    }

    [Fact]
    public void TheTeacherTeachesTheTalentStepForGoldAndEnergyUntilItLevels()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Teacher");
        // The teacher is Opt 14. A lesson costs 20 Gold and 10 PlayerPower and adds 50 of 100 exp.
        // The second lesson raises Woodcutting to Lv 2 with Exp 0, and the panel then shows 561 in
        // place of the numbers.
        Assert.Equal(14, Hud.Opt);
        game.Do("click Tool");
        string shown = game.Do("show");
        Assert.Contains("StudyPanel/Bg/Name: " + Tools.StrHin(61001) + "1" + Tools.StrHin(33), shown);
        Assert.Contains("StudyPanel/Bg/Exp: " + Tools.StrHin(560) + "0 / 100", shown);
        game.Do("click StudyBtn");
        Assert.Equal(80, Archive.Gold);
        Assert.Equal(90, Archive.PlayerPower);
        Assert.Contains("StudyPanel/Bg/Exp: " + Tools.StrHin(560) + "50 / 100", game.Do("show"));
        game.Do("click StudyBtn");
        TalentData woodcutting = UiManager._Instance.playerdata.Talentdata.Single(t => t.ID == 1);
        Assert.Equal(2, woodcutting.Lv);
        Assert.Equal(0, woodcutting.Exp);
        shown = game.Do("show");
        Assert.Contains("StudyPanel/Bg/Name: " + Tools.StrHin(61001) + "2" + Tools.StrHin(33), shown);
        Assert.Contains("StudyPanel/Bg/Exp: " + Tools.StrHin(561), shown);
    }

    [Fact]
    public void ALessonNeedsItsGoldAndEnergy()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Teacher");
        // 10 Gold is below the lesson's 20, giving 536. With 100 Gold but 5 PlayerPower the toast
        // is 513, and the talent's Exp stays 0.
        Archive.Gold = 10;
        game.Do("click Tool");
        game.Do("click StudyBtn");
        Assert.Equal(Tools.StrHin(536), Toast(game));
        Archive.Gold = 100;
        Archive.PlayerPower = 5;
        game.Do("click StudyBtn");
        Assert.Equal(Tools.StrHin(513), Toast(game));
        Assert.Equal(0, UiManager._Instance.playerdata.Talentdata.Single(t => t.ID == 1).Exp);
    }

    [Fact]
    public void TheEnchanterRaisesTheChosenSwordForGoldEnergyAndWoodUpToItsMaxView()
    {
        GamePlayer game = CharacterTests.InWorld();
        Tools.PlayerGatherTWO(202, 2);
        Beside(game, "Enchanter");
        // The enchanter is Opt 15. Item 3 shows the 100% tip. Enchanting it to Lv 2 costs 20 Gold,
        // 5 PlayerPower and both 202. Reopening it shows lvMax, hides Strong and reads 60001:6.
        Assert.Equal(15, Hud.Opt);
        game.Do("click Tool");
        game.Do("click IntensifyItem(Clone)#3");
        Assert.Contains("Strong/Tips: " + Tools.StrHin(103) + "100%" + Tools.StrHin(104), game.Do("show"));
        game.Do("click IntensifyBtn");
        Assert.Equal(2, UiManager._Instance.playerdata.AcctonWeapon.Single(w => w.Id == 3).Lv);
        Assert.Equal(80, Archive.Gold);
        Assert.Equal(95, Archive.PlayerPower);
        Assert.Equal(0, Tools.NowPropNum(202));
        game.Do("click SelectBtn");
        game.Do("click IntensifyItem(Clone)#3");
        IntensifyPanelView view = UiManager._Instance.IntensifyPanelManager.IntensifyPanelview;
        Assert.True(view.lvMax.activeSelf);
        Assert.False(view.Strong.activeSelf);
        Assert.Equal(Tools.StrHin(60001) + ":6", view.AddDataText.text);
    }

    [Fact]
    public void PrayingWithEveryNeedMetRaisesTheLevelCap()
    {
        GamePlayer game = CharacterTests.InWorld();
        // LV 10, Mw 5, Cn 1 and three 202 meet every need. The panel offers cap 20 for 50 gold,
        // and praying sets MaxLV 20 and takes the gold and the wood.
        Archive.LV = 10;
        Archive.Mw = 5;
        Archive.Cn = 1;
        Tools.PlayerGatherTWO(202, 3);
        Beside(game, "Shrine");
        Assert.Equal(16, Hud.Opt);
        game.Do("click Tool");
        string shown = game.Do("show");
        Assert.Contains("PrayPanel/Bg/ShowLv: " + Tools.StrHin(688) + "20" + Tools.StrHin(33), shown);
        Assert.Contains("PrayPanel/Bg/Tips: " + Tools.StrHin(684) + "50" + Tools.StrHin(106), shown);
        game.Do("click PrayBtn");
        Assert.Equal(20, Archive.MaxLV);
        Assert.Equal(50, Archive.Gold);
        Assert.Equal(0, Tools.NowPropNum(202));
    }

    [Fact]
    public void APrayerIsRefusedForLevelRenownTalentGoldAndOfferingsInTurn()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Shrine");
        game.Do("click Tool");
        // The checks run in a fixed order, and each need is met before the next click. The order
        // is LV (685), Mw (686), Cn (687), gold (536), then offerings (524). The tip shows the
        // start level as (1/10), and MaxLV stays 10 throughout.
        Assert.Contains("PrayPanel/Bg/Tips: " + Tools.StrHin(681) + "(1/10)", game.Do("show"));
        game.Do("click PrayBtn");
        Assert.Equal(Tools.StrHin(685), Toast(game));
        Archive.LV = 10;
        game.Do("click PrayBtn");
        Assert.Equal(Tools.StrHin(686), Toast(game));
        Archive.Mw = 5;
        game.Do("click PrayBtn");
        Assert.Equal(Tools.StrHin(687), Toast(game));
        Archive.Cn = 1;
        Archive.Gold = 10;
        game.Do("click PrayBtn");
        Assert.Equal(Tools.StrHin(536), Toast(game));
        Archive.Gold = 100;
        game.Do("click PrayBtn");
        Assert.Equal(Tools.StrHin(524), Toast(game));
        Assert.Equal(10, Archive.MaxLV);
    }

    [Fact]
    public void AFriendsRepliesAddFriendshipUntilItLevelsAndTheFriendAnswersInABubble()
    {
        GamePlayer game = CharacterTests.InWorld();
        GameObject farmer = Beside(game, "Farmer");
        // The farmer is Opt 17. Reply 1 adds 60 exp for 5 PlayerPower and shows 67201 in the
        // farmer's bubble. Reply 2 brings exp to 100, so Lv becomes 2, Exp 0, and one 207 is
        // given.
        Assert.Equal(17, Hud.Opt);
        game.Do("click Tool");
        string shown = game.Do("show");
        Assert.Contains("FavorabilityPanel/Bg/PlotText: " + Tools.StrHin(67001), shown);
        Assert.Contains("FavorabilityPanel/Bg/PresentEXP: 0 / 100", shown);
        Assert.Contains("FavoranilityItem(Clone)#2/Text: " + Tools.StrHin(67102), shown);
        game.Do("click FavoranilityItem(Clone)#1");
        FriendData farmerData = UiManager._Instance.playerdata.Frienddata.Single(f => f.Id == 2);
        Assert.Equal(60, farmerData.Exp);
        Assert.Equal(95, Archive.PlayerPower);
        Assert.Equal(Tools.StrHin(67201), farmer.transform.Find("SD/DBack/Dialogue").GetComponent<UnityEngine.UI.Text>().text);
        game.Do("click Tool");
        game.Do("click FavoranilityItem(Clone)#2");
        Assert.Equal(2, farmerData.Lv);
        Assert.Equal(0, farmerData.Exp);
        Assert.Equal(1, Tools.NowPropNum(207));
    }

    [Fact]
    public void AFriendAtMaxLevelOnlySaysSoInABubble()
    {
        GamePlayer game = CharacterTests.InWorld();
        UiManager._Instance.playerdata.Frienddata.Single(f => f.Id == 2).Lv = 4;
        GameObject farmer = Beside(game, "Farmer");
        // At Lv 4 the panel stays closed and the bubble shows 700.
        game.Do("click Tool");
        Assert.False(UiManager._Instance.FavorabilityPanelManager.gameObject.activeSelf);
        Assert.Equal(Tools.StrHin(700), farmer.transform.Find("SD/DBack/Dialogue").GetComponent<UnityEngine.UI.Text>().text);
    }

    // Entering the home map sends a guest to the inn (ShopDeal); it walks in and sits.
    static GameObject SeatedGuest(GamePlayer game)
    {
        game.Do("wait 4");
        return Spawned("Guest");
    }

    [Fact]
    public void AnInnGuestWalksInOrdersAndServedPaysGoldAndExpThenLeaves()
    {
        GamePlayer game = CharacterTests.InWorld();
        ShopNpcMove guest = SeatedGuest(game).GetComponent<ShopNpcMove>();
        // The seated guest has ordered dish 1 at (56, 2, 28). Serving with one 204 pays 30 Gold,
        // costs 1 PlayerPower, adds 2 Exp and sets the inn State to 0. Five seconds later the
        // guest is gone.
        Assert.True(guest.isGoods);
        Assert.True(Vector3.Distance(new Vector3(56, 2, 28), guest.transform.position) < 0.1f);
        Assert.Equal(1, UiManager._Instance.playerdata.shopinn.Single().OrderDishes);
        Tools.PlayerGatherTWO(204, 1);
        Beside(game, "Guest");
        Assert.Equal(18, Hud.Opt);
        game.Do("click Tool");
        Assert.Contains("NpcRequirePanel/Bg/PriceText: 30 " + Tools.StrHin(106), game.Do("show"));
        game.Do("click NpcRequirePanel/Bg/EnterBtn");
        Assert.Equal(130, Archive.Gold);
        Assert.Equal(99, Archive.PlayerPower);
        Assert.Equal(2, Archive.Exp);
        Assert.Equal(0, Tools.NowPropNum(204));
        Assert.Equal(0, UiManager._Instance.playerdata.shopinn.Single().State);
        game.Do("wait 5");
        Assert.Null(Spawned("Guest"));
    }

    [Fact]
    public void ASavedSeatedGuestSitsAtTheInnAgainTheMainPanelOpensAndNoSpareGuestSits()
    {
        GamePlayer game = CharacterTests.InWorld();
        ShopInn inn = UiManager._Instance.playerdata.shopinn.Single();
        inn.NpcId = 1401;
        inn.State = 1;
        inn.OrderDishes = 1;
        inn.Index = 1;
        // The inn record is filled as a save would hold it, and Main is loaded again. The guest is
        // therefore placed on InnTable's seat, not walked in.
        UiManager._Instance.InitLoadpanl("Main");
        game.Do("wait 3");
        Assert.True(Spawned("InnTable").transform.Find("hang_yizi/Guest(Clone)").GetComponent<ShopNpcMove>().isGoods);
        Assert.True(UiManager._Instance.MainPanelManager.gameObject.activeSelf);
        // The inn is taken, so the guest ShopDeal spawns gets no inn and goes.
        Assert.Null(Spawned("Guest"));
    }

    [Fact]
    public void ServingWithoutTheDishIsRefusedAndDecliningSendsTheGuestAwayForRenown()
    {
        GamePlayer game = CharacterTests.InWorld();
        SeatedGuest(game);
        Archive.Mw = 3;
        Beside(game, "Guest");
        game.Do("click Tool");
        // EnterBtn without the dish toasts 511. BackBtn declines, lowering Mw from 3 to 2 with no
        // gold paid, and the guest leaves.
        game.Do("click NpcRequirePanel/Bg/EnterBtn");
        Assert.Equal(Tools.StrHin(511), Toast(game));
        game.Do("click NpcRequirePanel/Bg/BackBtn");
        Assert.Equal(2, Archive.Mw);
        Assert.Equal(100, Archive.Gold);
        game.Do("wait 5");
        Assert.Null(Spawned("Guest"));
    }

    // An animal pen as the build mode makes it (Tools.Generate and its PlayerArchitecture record); the pen prefab's
    // RaiseCh/RaiseNu and the animal prefab's Raise, DWji/DWnu and "Dw" tag are not written, so the test puts them on.
    static GameObject Pen<TPen, TAnimal>(GamePlayer game, int objectId) where TPen : Component where TAnimal : Component
    {
        GameObject build = Tools.Generate(0, objectId, new Vector3(30, 2, 12), 0, 0, 0, "WeaponRig", "WeaponLeft", "BackObj");
        // The record is where the pen tests later read isManufacture.
        UiManager._Instance.playerdata.PlayerArchitecture.Add(new Architecture { ID = objectId, x = 30, y = 2, z = 12 });
        build.AddComponent<TPen>();
        game.Do("wait 0.02");
        // Only the first child under DW is used as the animal.
        GameObject animal = build.transform.Find("DW").GetChild(0).gameObject;
        animal.tag = "Dw";
        animal.AddComponent<Raise>();
        animal.AddComponent<TAnimal>();
        game.Do("wait 0.04");
        return animal;
    }

    [Fact]
    public void TheHenFedItsSeedsAndEnergyLaysAnEggInItsNestAfterItsTime()
    {
        GamePlayer game = CharacterTests.InWorld();
        GameObject hen = Pen<RaiseCh, DWji>(game, 4441);
        Tools.PlayerGatherTWO(205, 2);
        UiManager._Instance.player.transform.position = hen.transform.position + new Vector3(1, 0, 1);
        game.Do("wait 0.02");
        // The hen is Opt 19 with bubble 678. Feeding takes both 205 and 5 PlayerPower.
        // isManufacture is 1 within a second and 2 after 30 more, when the nest's JD point becomes
        // gatherable 3054.
        Assert.Equal(19, Hud.Opt);
        Assert.Equal(Tools.StrHin(678), hen.transform.Find("SD/DBack/Dialogue").GetComponent<UnityEngine.UI.Text>().text);
        game.Do("click Tool");
        Assert.Contains("RaisePanel/Bg/Name: " + Tools.StrHin(68001), game.Do("show"));
        game.Do("click RaiesBtn");
        Assert.Equal(0, Tools.NowPropNum(205));
        Assert.Equal(95, Archive.PlayerPower);
        game.Do("wait 1");
        Architecture pen = UiManager._Instance.playerdata.PlayerArchitecture.Single(a => a.ID == 4441);
        Assert.Equal(1, pen.isManufacture);
        game.Do("wait 30");
        Assert.Equal(2, pen.isManufacture);
        Assert.Equal(3054, hen.transform.parent.parent.Find("FZ/JD").GetComponent<BotanyInteraction>().Id);
    }

    [Fact]
    public void TheCowFedGivesItsMilkAfterItsTime()
    {
        GamePlayer game = CharacterTests.InWorld();
        GameObject cow = Pen<RaiseNu, DWnu>(game, 4442);
        Tools.PlayerGatherTWO(205, 2);
        UiManager._Instance.player.transform.position = cow.transform.position + new Vector3(1, 0, 1);
        game.Do("wait 0.02");
        game.Do("click Tool");
        game.Do("click RaiesBtn");
        game.Do("wait 31");
        // After the same feeding and 31 seconds, isManufacture is 2 and the Milk point becomes
        // 3059.
        Assert.Equal(2, UiManager._Instance.playerdata.PlayerArchitecture.Single(a => a.ID == 4442).isManufacture);
        Assert.Equal(3059, cow.transform.parent.parent.Find("Nc/Milk").GetComponent<BotanyInteraction>().Id);
    }

    [Fact]
    public void TheCapsuleMachineRerollsAPoolForGoldAndADrawForThreeCrystalsGivesOneOfThePools()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "CapsuleMachine");
        // The machine is Opt 20. GaC rerolls pool C for 3 Gold to a pool other than the one it
        // had.
        Assert.Equal(20, Hud.Opt);
        game.Do("click Tool");
        NiuPanelCtrl machine = UiManager._Instance.NiuPanelManager.NiuPanelctrl;
        int pool = machine.GpC;
        game.Do("click GaC");
        Assert.Equal(97, Archive.Gold);
        Assert.NotEqual(pool, machine.GpC);
        Assert.Contains("NiuPanel/Bg/ImageC/Text: " + Tools.StrHin(50205), game.Do("show"));
        // A reroll that draws the pool it has (49) moves on to pool 50.
        int seed = Enumerable.Range(0, 1000).First(s => { Random.InitState(s); return Random.Range(1, 50) == 49; });
        Random.InitState(seed);
        machine.GpA = 49;
        // APropN is emptied first, so the 50207 shown afterwards must come from this reroll.
        UiManager._Instance.NiuPanelManager.NiuPanelview.APropN.text = "";
        game.Do("click GaA");
        Assert.Equal(50, machine.GpA);
        Assert.Contains("NiuPanel/Bg/ImageA/Text: " + Tools.StrHin(50207), game.Do("show"));
        // A draw costs 3 crystals and adds exactly one prop from the four counted.
        game.Do("click NiuDan");
        Assert.Equal(97, Archive.Crystal);
        Assert.Equal(1, Tools.NowPropNum(207) + Tools.NowPropNum(206) + Tools.NowPropNum(205) + Tools.NowPropNum(202));
    }

    [Fact]
    public void TheThreeHundredAndFirstDrawIsTheJackpotTheMissingPet()
    {
        GamePlayer game = CharacterTests.InWorld();
        // With DjMaxNum 300, the next draw toasts 742, sets pet 1 to state 2 and resets the
        // counter to 0. 2 crystals, below the draw's 3, are refused with 696.
        Archive.DjMaxNum = 300;
        Beside(game, "CapsuleMachine");
        game.Do("click Tool");
        game.Do("click NiuDan");
        Assert.Equal(Tools.StrHin(742), Toast(game));
        Assert.Equal(2, UiManager._Instance.playerdata.AcctonPet.Single(p => p.Id == 1).State);
        Assert.Equal(0, Archive.DjMaxNum);
        Archive.Crystal = 2;
        game.Do("click NiuDan");
        Assert.Equal(Tools.StrHin(696), Toast(game));
    }

    // Hires the Wanderer and enters Main again, where MapFamily brings the hired Miller home.
    static GameObject Hired(GamePlayer game)
    {
        Beside(game, "Wanderer");
        game.Do("click Tool");
        game.Do("click RecBtn");
        Tools.MapInto(100);
        game.Do("wait 0.1");
        return Spawned("Miller");
    }

    [Fact]
    public void AHiredMillerGetsAJobWalksToItAndBackAndHisOutputIsCollected()
    {
        GamePlayer game = CharacterTests.InWorld();
        Beside(game, "Wanderer");
        // The Wanderer is Opt 23. Hiring leaves 70 Gold and the family record in state 1.
        Assert.Equal(23, Hud.Opt);
        game.Do("click Tool");
        Assert.Contains("RecPanel/Bg/Image/PGold: " + Tools.StrHin(750) + "50", game.Do("show"));
        game.Do("click RecBtn");
        Assert.Equal(70, Archive.Gold);
        MyFamily miller = UiManager._Instance.playerdata.myfamily.Single();
        Assert.Equal(1, miller.state);
        // MapInto(100) enters the map again so the hired Miller is spawned. The player then stands
        // at 1, -1 from him, where he is Opt 24.
        Tools.MapInto(100);
        game.Do("wait 0.1");
        GameObject member = Beside(game, "Miller", 1, -1);
        Assert.Equal(24, Hud.Opt);
        game.Do("click Tool");
        // EntBtn with no job picked toasts 753. After EntItem is picked, it takes Gold from 70 to
        // 20 and sets state 2.
        game.Do("click EntBtn");
        Assert.Equal(Tools.StrHin(753), Toast(game));
        game.Do("click EntItem(Clone)");
        game.Do("click EntBtn");
        Assert.Equal(20, Archive.Gold);
        Assert.Equal(2, miller.state);
        // Two seconds later the Miller is at (100, -100, 100). Ten more put him within 2 of (31,
        // 2, 21) with a Buff child. Twenty-three more bring him to (62, 2, 18).
        game.Do("wait 2");
        Assert.Equal(new Vector3(100, -100, 100), member.transform.position);
        game.Do("wait 10");
        Assert.True(Vector3.Distance(new Vector3(31, 2, 21), member.transform.position) < 2);
        Assert.Contains(member.transform.Cast<Transform>(), c => c.name == "Buff");
        game.Do("wait 23");
        Assert.Equal(new Vector3(62, 2, 18), member.transform.position);
        Beside(game, "Miller", 1, -1);
        game.Do("click Tool");
        // ProBtn collects two or three 202, sets state 3 and adds an SD child.
        game.Do("click ProBtn");
        Assert.InRange(Tools.NowPropNum(202), 2, 3);
        Assert.Equal(3, miller.state);
        Assert.Contains(member.transform.Cast<Transform>(), c => c.name == "SD");
    }

    [Fact]
    public void HiringNeedsTheBedRebuiltAndTheGoldAndCollectingNeedsBagRoom()
    {
        GamePlayer game = CharacterTests.InWorld();
        // Completed record 7's Npcid at 0 refuses the hire with 748. Restored to 5601 but with 20
        // Gold, the toast is 516 and the state stays 0.
        UiManager._Instance.playerdata.completed.Single(c => c.Id == 7).Npcid = 0;
        Beside(game, "Wanderer");
        game.Do("click Tool");
        game.Do("click RecBtn");
        Assert.Equal(Tools.StrHin(748), Toast(game));
        UiManager._Instance.playerdata.completed.Single(c => c.Id == 7).Npcid = 5601;
        Archive.Gold = 20;
        game.Do("click Tool");
        game.Do("click RecBtn");
        Assert.Equal(Tools.StrHin(516), Toast(game));
        Assert.Equal(0, UiManager._Instance.playerdata.myfamily.Single().state);
        MyFamily miller = UiManager._Instance.playerdata.myfamily.Single();
        // The Miller is then set as holding three 202 with GridNumber 0, placed at (62, 2, 18),
        // and collecting is refused with 719.
        miller.state = 2;
        miller.Prop = 202;
        miller.PropN = 3;
        Archive.GridNumber = 0;
        Tools.MapInto(100);
        game.Do("wait 0.1");
        Spawned("Miller").transform.position = new Vector3(62, 2, 18);
        Beside(game, "Miller", 1, -1);
        game.Do("click Tool");
        game.Do("click ProBtn");
        Assert.Equal(Tools.StrHin(719), Toast(game));
        Assert.Equal(2, miller.state);
    }

    // The Miller back from work with `buff` (1: worn out, 2: a leisure day), entering the home map.
    // The family bed and hammock prefabs hold FamBnR, a trigger collider and an exit point Pd/TL off the seat; the test puts them on.
    static GameObject MillerAtRest(GamePlayer game, MyFamily miller, int buff)
    {
        miller.state = 3;
        miller.buff = buff;
        Tools.MapInto(100);
        game.Do("wait 0.1");
        foreach (string name in new[] { "FamilyBed", "Hammock" })
        {
            // The seats are looked up after MapInto, so FamBnR goes on the objects the new map
            // spawned.
            GameObject seat = Spawned(name);
            seat.GetComponent<BoxCollider>().isTrigger = true;
            seat.transform.Find("Pd/TL").localPosition = new Vector3(0, 0, 3);
            seat.AddComponent<FamBnR>();
        }
        return Spawned("Miller");
    }

    [Fact]
    public void AfterWorkTheMillerSleepsInHisBedAndComesHome()
    {
        GamePlayer game = CharacterTests.InWorld();
        MyFamily miller = UiManager._Instance.playerdata.myfamily.Single();
        GameObject member = MillerAtRest(game, miller, 1);
        // With buff 1 his bubble shows 760. Within 5 seconds he is under the bed's Pd with PBuff
        // shown. Ten seconds later state is 1 and he has no parent, and 5 more bring him to (62,
        // 2, 18).
        Assert.Equal(Tools.StrHin(760), member.transform.Find("SD/DBack/Dialogue").GetComponent<UnityEngine.UI.Text>().text);
        game.Do("wait 5");
        Assert.Equal("Pd", member.transform.parent.name);
        Assert.True(Spawned("FamilyBed").transform.Find("PBuff").gameObject.activeSelf);
        game.Do("wait 10");
        Assert.Equal(1, miller.state);
        Assert.Null(member.transform.parent);
        game.Do("wait 5");
        Assert.Equal(new Vector3(62, 2, 18), member.transform.position);
    }

    [Fact]
    public void OnALeisureDayTheMillerRestsInTheHammock()
    {
        GamePlayer game = CharacterTests.InWorld();
        MyFamily miller = UiManager._Instance.playerdata.myfamily.Single();
        GameObject member = MillerAtRest(game, miller, 2);
        // With buff 2 his bubble shows 69101, and the seat is the Hammock's Pd.
        Assert.Equal(Tools.StrHin(69101), member.transform.Find("SD/DBack/Dialogue").GetComponent<UnityEngine.UI.Text>().text);
        game.Do("wait 5");
        Assert.Equal("Pd", member.transform.parent.name);
        Assert.Same(Spawned("Hammock").transform.Find("Pd"), member.transform.parent);
        game.Do("wait 10");
        Assert.Equal(1, miller.state);
    }

    [Fact]
    public void ACrouchingPlayerIsNoticedOnlyInsideTheBoarsFrontCone()
    {
        GamePlayer game = CharacterTests.InWorld();
        GameObject boar = Spawned("Boar");
        // The Jsy collider is made a trigger. At (27.1, 2, 26.7) the crouching player goes
        // unnoticed. At (26, 2, 27.5) the boar attacks and the player is stood up to NormalIdle.
        boar.transform.Find("Jsy").GetComponent<BoxCollider>().isTrigger = true;
        game.Do("click SkillBtn");
        Assert.Equal(Switch.Crouch, Player.switcher);
        UiManager._Instance.player.transform.position = new Vector3(27.1f, 2, 26.7f);
        game.Do("wait 0.1");
        Assert.False(boar.GetComponent<PreyMoveAi>().isAtt);
        UiManager._Instance.player.transform.position = new Vector3(26, 2, 27.5f);
        game.Do("wait 0.02");
        Assert.True(boar.GetComponent<PreyMoveAi>().isAtt);
        Assert.Equal(Switch.NormalIdle, Player.switcher);
    }

    [Fact]
    public void TheLastChopCanStartleACreatureOutOfTheTree()
    {
        GamePlayer game = CharacterTests.InWorld();
        // A drop row with Ratio 10000 and Type 1 is added, and toil 1 is pointed at it. With
        // TimesNumber 1, a single Work is the last chop. It spawns one object with DropEnemy whose
        // PreyMoveAi Id is 2001, and its collider is enabled after a second.
        DataManager._Instance.dropnpc.Add(new DropNpc { Id = 1, Ratio = 10000, Type = 1, NpcId = 2001 });
        DataManager._Instance.toil.Single(t => t.Id == 1).DropNpc = 1;
        GameObject tree = Beside(game, "Tree");
        tree.GetComponent<BotanyInteraction>().TimesNumber = 1;
        game.Do("click Tool");
        game.Do("event Body Work");
        GameObject rabbit = EngineLoop.Roots.Single(o => o.GetComponents<DropEnemy>().Length > 0);
        Assert.Equal(2001, rabbit.GetComponent<PreyMoveAi>().Id);
        game.Do("wait 1");
        Assert.True(rabbit.GetComponent<BoxCollider>().enabled);
    }
}
