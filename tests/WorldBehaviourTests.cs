/*
 * Each test adds one behaviour to a bare or spawned object. It checks the result by counting root
 * objects by name or by reading the archive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Behaviours that sit only on unwritten prefabs or scene objects. Each test builds what the prefab or scene
// would hold and runs the behaviour in a new game in "Main" (CharacterTests.InWorld).
public class WorldBehaviourTests
{
    static int Count(string name)
    {
        // Exact names only. "Ying" counts objects named just that among the roots.
        return EngineLoop.Roots.Count(o => o.name == name);
    }

    [Fact]
    public void TheHawkNestSendsASkyBirdThenADivingOneThatHitsThePlayer()
    {
        GamePlayer game = CharacterTests.InWorld();
        GameObject nest = new GameObject("Hawks");
        nest.AddComponent<FeiYing>();
        // After 5.1 seconds the nest holds one Ying. Fei sent as a message then brings Hp to 98
        // within 8 seconds.
        game.Do("wait 5.1");
        Assert.Equal(1, Count("Ying"));
        nest.SendMessage("Fei");
        game.Do("wait 8");
        Assert.Equal(98, WorldTests.Archive.Hp);
        int birds = Count("Ying");
        // The bird count is taken first. With isWhetherAttack false, a further Fei adds no bird.
        UiManager._Instance.isWhetherAttack = false;
        nest.SendMessage("Fei");
        Assert.Equal(birds, Count("Ying"));
    }

    [Fact]
    public void TheRockfallDropsARockEveryFiveSecondsWhileAttacksAreOn()
    {
        GamePlayer game = CharacterTests.InWorld();
        new GameObject("Cliff").AddComponent<LuoShi>();
        // The first rock appears within 2.1 seconds. With attacks off, five more seconds add none.
        game.Do("wait 2.1");
        Assert.Equal(1, Count("Shi"));
        UiManager._Instance.isWhetherAttack = false;
        game.Do("wait 5");
        Assert.Equal(1, Count("Shi"));
    }

    [Fact]
    public void AtTheStationAnAirshipLandsLetsAPassengerOffAndLeaves()
    {
        GamePlayer game = CharacterTests.InWorld();
        GameObject station = WorldTests.Spawned("MetroStation");
        MetNpc stop = station.AddComponent<MetNpc>();
        game.Do("wait 8");
        GameObject ship = stop.Met;
        // After 8 seconds the ship stands 7 units along the station's forward axis.
        Assert.Equal(station.transform.position + station.transform.forward * 7, ship.transform.position);
        Transform passenger = ship.transform.Find("hang").GetChild(0);
        // KaiOK, sent to the ship by name, lets the passenger off: two seconds later it has no
        // parent and isGo is 1. GuanOK and 8 more seconds clear isGo and Met.
        game.Do("event Met001(Clone) KaiOK");
        game.Do("wait 2");
        Assert.Null(passenger.parent);
        Assert.Equal(1, passenger.GetComponent<MetNpcL>().isGo);
        game.Do("event Met001(Clone) GuanOK");
        game.Do("wait 8");
        Assert.False(stop.isGo);
        Assert.Null(stop.Met);
    }

    [Fact]
    public void TheGuideArrowPointsTheWayAndGoesAtTheGoal()
    {
        GamePlayer game = CharacterTests.InWorld();
        WorldTests.Archive.GuideId = 5;
        Transform player = UiManager._Instance.player.transform;
        GameObject arrow = Object.Instantiate(Resources.Load("Obj/Scenery/jiantou"), player) as GameObject;
        arrow.AddComponent<PlayerJT>();
        game.Do("wait 0.04");
        // The arrow sits 1.5 units from the player towards (34, 2, 39), lifted by 0.2. Once the
        // player stands on that point the arrow is destroyed. Unity's overloaded == reports the
        // destroyed object as null.
        Assert.Equal(player.position + (new Vector3(34, 2, 39) - player.position).normalized * 1.5f + new Vector3(0, 0.2f, 0), arrow.transform.position);
        player.position = new Vector3(34, 2, 39);
        game.Do("wait 0.04");
        Assert.True(arrow == null);
    }

    [Fact]
    public void APetRunsAfterThePlayerAndStopsBesideHim()
    {
        GamePlayer game = CharacterTests.InWorld();
        GameObject pet = Object.Instantiate(Resources.Load("Obj/Pet/Puppy"), new Vector3(30, 2, 30), Quaternion.identity) as GameObject;
        pet.AddComponent<PetMove>().player = UiManager._Instance.player.transform;
        game.Do("wait 0.1");
        // Starting from (30, 2, 30), the pet is running within 0.1 seconds. Five seconds later it
        // stops 1.4 to 1.5 units from the player.
        Assert.True(pet.GetComponent<PetMove>().isRun);
        game.Do("wait 5");
        Assert.InRange(Vector3.Distance(pet.transform.position, UiManager._Instance.player.transform.position), 1.4f, 1.5f);
        Assert.False(pet.GetComponent<PetMove>().isRun);
    }
}
