/*
 * Tests the world map panel. It checks the current map's name, picking Map101, and flying there
 * with prop 251. MapButtons makes the per-map buttons by instantiating WMapItem once per wmap row,
 * each named after its MapName, so a path such as Content/Map101 finds it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WMapTests
{
    // The map buttons the WMapPanel prefab holds under its Content: one per map, named after its scene.
    static void MapButtons(GamePlayer game)
    {
        Transform content = UiManager._Instance.WMapPanelManager.WMapPanelview.Content.transform;
        foreach (WMap row in DataManager._Instance.wmap)
        {
            GameObject button = Object.Instantiate(Resources.Load<GameObject>("WMapItem"), content);
            button.name = row.MapName;
            button.AddComponent<WMapItem>();
        }
        game.Do("wait 0.02");
    }

    [Fact]
    public void TheMapShowsTheCurrentMapAndFliesToAPickedMapWithAScroll()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "WMap");
        Assert.Contains("WMapPanel/Bg/ShowMap/Name: Home", game.Do("show"));
        MapButtons(game);
        MainPanelTests.Click(game, "Content/Map101");
        Assert.Contains("WMapPanel/Bg/ShowMap/Res: A quiet forest.", game.Do("show"));
        // After completed record 2's Npcid is set to 5003, the flight goes through. It spends one
        // of the two props 251 and lands in Map101 at (22, 2, 22) with MapId 302.
        UiManager._Instance.playerdata.completed.First(c => c.Id == 2).Npcid = 5003;
        MainPanelTests.Give(251, 2, 1);
        MainPanelTests.Click(game, "FeiBtn");
        game.Do("wait 0.1");
        Assert.Equal("Map101", SceneManager.GetActiveScene().name);
        Assert.Equal(302, UiManager._Instance.playerdata.MapId);
        Assert.Equal(new Vector3(22, 2, 22), UiManager._Instance.player.transform.position);
        Assert.Equal(1, Tools.NowPropNum(251));
    }

    [Fact]
    public void FlyingNeedsAnotherMapAScrollAndAnOpenTeleportPoint()
    {
        GamePlayer game = MainPanelTests.InWorld();
        MainPanelTests.Click(game, "WMap");
        MainPanelTests.Click(game, "FeiBtn");
        // The refusals come in order. Text 737 shows with no other map picked, 740 with Map101 but
        // no prop 251, 739 with one held, and 738 once map 302's FaId is 0. The scene stays Main
        // and the prop is kept.
        Assert.Contains(Tools.StrHin(737), game.Do("show"));
        MapButtons(game);
        MainPanelTests.Click(game, "Content/Map101");
        MainPanelTests.Click(game, "FeiBtn");
        Assert.Contains(Tools.StrHin(740), game.Do("show"));
        MainPanelTests.Give(251, 1, 1);
        MainPanelTests.Click(game, "FeiBtn");
        Assert.Contains(Tools.StrHin(739), game.Do("show"));
        DataManager._Instance.map.First(m => m.Id == 302).FaId = 0;
        MainPanelTests.Click(game, "FeiBtn");
        Assert.Contains(Tools.StrHin(738), game.Do("show"));
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Tools.NowPropNum(251));
    }
}
